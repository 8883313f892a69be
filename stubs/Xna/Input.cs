// Stand-in for the XNA Framework 1.0 (see README.md): keyboard and pad. The keys held are those
// named on the current frame's line of input (case ignored); GamePad.Back names the pad's Back
// button.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Input
{
    public enum Keys
    {
        A,
        D,
        Up,
        Down,
        Left,
        Right,
        Escape,
        F1,
        F2
    }

    public enum ButtonState
    {
        Released,
        Pressed
    }

    public struct KeyboardState
    {
        private HashSet<Keys> held;

        internal KeyboardState( HashSet<Keys> held )
        {
            this.held = held;
        }

        public bool IsKeyDown( Keys key )
        {
            return held.Contains( key );
        }

        public bool IsKeyUp( Keys key )
        {
            return !IsKeyDown( key );
        }
    }

    public static class Keyboard
    {
        private static HashSet<Keys> held = new HashSet<Keys>();

        public static KeyboardState GetState()
        {
            return new KeyboardState( held );
        }

        /// <summary>
        /// Takes the keys and buttons held from one frame's line; a name that is no key is ignored.
        /// </summary>
        internal static void SetFrame( string line )
        {
            held = new HashSet<Keys>();
            GamePad.back = ButtonState.Released;
            foreach( string name in line.Split( (char[])null, StringSplitOptions.RemoveEmptyEntries ) )
            {
                Keys key;
                if( String.Equals( name, "GamePad.Back", StringComparison.OrdinalIgnoreCase ) )
                {
                    GamePad.back = ButtonState.Pressed;
                }
                else if( Enum.TryParse( name, true, out key ) )
                {
                    held.Add( key );
                }
            }
        }
    }

    public struct GamePadButtons
    {
        private ButtonState back;

        internal GamePadButtons( ButtonState back )
        {
            this.back = back;
        }

        public ButtonState Back
        {
            get { return back; }
        }
    }

    public struct GamePadState
    {
        private GamePadButtons buttons;

        internal GamePadState( GamePadButtons buttons )
        {
            this.buttons = buttons;
        }

        public GamePadButtons Buttons
        {
            get { return buttons; }
        }
    }

    public static class GamePad
    {
        internal static ButtonState back = ButtonState.Released;

        public static GamePadState GetState( PlayerIndex playerIndex )
        {
            return new GamePadState( new GamePadButtons( back ) );
        }
    }
}
