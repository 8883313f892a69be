using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Collections.Generic;

namespace FormationGamePrototype.Helper
{
  /// <summary>
  /// Collects world-space lines during a frame and draws them together. They are drawn in the z = 0
  /// plane the ships move in.
  /// </summary>
  public static class DebugLine
  {
    private static bool m_bVisible;

    private static List<LineData> m_LineList;
    private static BasicEffect m_BasicEffect;
    private static VertexDeclaration m_VertexDeclaration;
    private static VertexPositionColor[] m_PointList;
    private static VertexBuffer m_VertexBuffer;
    private static short[] m_LineListIndices;

    static DebugLine()
    {
      // Lines are shown until toggled off.
      m_bVisible = true;
      m_LineList = new List<LineData>( 64 );
    }

    public static bool Visible
    {
      get { return m_bVisible; }
      set { m_bVisible = value; }
    }

    private class LineData
    {
      public Vector2 p1;
      public Vector2 p2;
      public Color color;

      public LineData( Vector2 _p1, Vector2 _p2, Color _color )
      {
        p1 = _p1;
        p2 = _p2;
        color = _color;
      }
    }

    // Load up our debug drawing resources.
    public static void LoadResources( GraphicsDeviceManager graphics )
    {
      // Must run before SetViewMatrix, SetProjectionMatrix or DrawLines, which use the effect and
      // declaration built here.
      m_VertexDeclaration = new VertexDeclaration( graphics.GraphicsDevice, VertexPositionColor.VertexElements );
      m_BasicEffect = new BasicEffect( graphics.GraphicsDevice, null );
      m_BasicEffect.DiffuseColor = new Vector3( 1.0f, 1.0f, 1.0f );
      m_BasicEffect.View = Matrix.Identity;
      m_BasicEffect.Projection = Matrix.Identity;
      m_BasicEffect.VertexColorEnabled = true;
    }

    // Set the view matrix for use during rendering.
    public static void SetViewMatrix( Matrix viewMatrix )
    {
      m_BasicEffect.View = viewMatrix;
    }

    // Set the projection matrix for use during rendering.
    public static void SetProjectionMatrix( Matrix projectionMatrix )
    {
      m_BasicEffect.Projection = projectionMatrix;
    }

    // Draw a line from p1 to p2 in the given color.  Note that this function is not being
    // done in the standard drawable set, with a relative transform, since I want a simple and
    // general function.
    public static void Draw( Vector2 p1, Vector2 p2, Color lineColor )
    {
      // Only queues the line. Nothing is drawn until DrawLines, and the queue grows until then.
      m_LineList.Add( new LineData( p1, p2, lineColor ) );
    }

    // Draw all lines in the current debug list.
    public static void DrawLines( GraphicsDeviceManager graphics )
    {
      // When hidden nothing is drawn, but the queue is still cleared below so it does not grow.
      if( m_bVisible )
      {
        // First, set up our rendering pipeline.  Because of the way XNA handles things
        // this is a bit more convoluted that I'd like, but there's not much for it.
        graphics.GraphicsDevice.VertexDeclaration = m_VertexDeclaration;

        // Check our draw list.  If it's empty, there's no need to do anything.
        if( m_LineList.Count > 0 )
        {
          // Create our point data.
          m_PointList = new VertexPositionColor[m_LineList.Count * 2];
          // Two vertices per line, so line j fills entries 2j and 2j + 1. E.g. three lines give
          // six vertices.
          int i = 0;
          for( int j = 0; j < m_LineList.Count; j++ )
          {
            m_PointList[i] = new VertexPositionColor( new Vector3( m_LineList[j].p1, 0.0f ), m_LineList[j].color );
            i++;
            m_PointList[i] = new VertexPositionColor( new Vector3( m_LineList[j].p2, 0.0f ), m_LineList[j].color );
            i++;
          }

          if( m_VertexBuffer != null )
          {
            m_VertexBuffer.Dispose();
          }
          //each line needs 2 vertices, so size == draw_list.Count * 2
          m_VertexBuffer = new VertexBuffer( graphics.GraphicsDevice, VertexPositionColor.SizeInBytes * m_PointList.Length, ResourceUsage.None, ResourceManagementMode.Automatic );
          m_VertexBuffer.SetData<VertexPositionColor>( m_PointList );

          //We'll create an index for each vertex and pass this on to DrawUserIndexedPrimitives
          m_LineListIndices = new short[m_LineList.Count * 2];
          // Indices are shorts, so a frame holds at most 16383 lines. The indices simply run 0, 1,
          // 2, and so on in vertex order.
          for( short j = 0; j < m_LineList.Count * 2; j++ )
          {
            m_LineListIndices[j] = j;
          }

          m_BasicEffect.Begin();
          // Every pass of the effect's current technique draws the same vertex array.
          foreach( EffectPass pass in m_BasicEffect.CurrentTechnique.Passes )
          {
            pass.Begin();

            // The vertex count is lines × 2 and the primitive count is lines. E.g. three lines
            // draw indices 0 to 5 as three segments.
            graphics.GraphicsDevice.DrawUserIndexedPrimitives( PrimitiveType.LineList, m_PointList, 0, m_LineList.Count * 2, m_LineListIndices, 0, m_LineList.Count );

            pass.End();
          }
          m_BasicEffect.End();
        }
      }

      // Clear the list so we're fresh for next frame.
      m_LineList.Clear();
    }
  }
}
