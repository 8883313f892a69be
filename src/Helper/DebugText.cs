/*
 * Collects formatted text lines during a frame, then draws them stacked down from the screen's
 * top-left corner in one sprite batch and empties the list. LoadResources must run first, since
 * Output and DrawStrings use the list it creates.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace FormationGamePrototype.Helper
{
    public static class DebugText
    {
        private static bool m_bVisible = true;
        private static SpriteBatch m_ForegroundBatch;
        private static SpriteFont m_DefaultFont;
        private static List<string> m_StringList;
        private static Color m_FontColor = Color.Black;

        public static bool Visible
        {
            get { return m_bVisible; }
            set { m_bVisible = value; }
        }

        public static Color FontColor
        {
            get { return m_FontColor; }
            set { m_FontColor = value; }
        }

        public static void LoadResources(GraphicsDeviceManager graphics, ContentManager content)
        {
            m_StringList = new List<string>(64);
            m_DefaultFont = content.Load<SpriteFont>(@"Content\Fonts\Default");
            m_ForegroundBatch = new SpriteBatch(graphics.GraphicsDevice);
        }

        public static void Output(string str, params object[] args)
        {
            // Formatting follows String.Format rules, so a placeholder index with no matching
            // argument throws FormatException.
            m_StringList.Add(String.Format(str, args));
        }

        public static void DrawStrings()
        {
            if (m_bVisible)
            {
                m_ForegroundBatch.Begin();

                Vector2 pos = Vector2.Zero;

                foreach (string str in m_StringList)
                {
                    m_ForegroundBatch.DrawString(m_DefaultFont, str, pos, m_FontColor, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.5f);
                    // Each line moves down by the font's line spacing; with spacing 20, the third
                    // string starts at Y 40.
                    pos.Y += m_DefaultFont.LineSpacing;
                }

                m_ForegroundBatch.End();
            }

            // Clearing runs even when hidden, so lines queued while invisible are dropped rather
            // than shown later.
            m_StringList.Clear();
        }
    }
}
