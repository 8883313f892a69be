/*
 * Shared movement model for all ships. A steering force is clamped, turned into acceleration by
 * mass and added to a capped velocity; each Update then adds the velocity to the position and
 * applies drag. Each instance creates and registers its own SimpleModel, which follows the 2D
 * position on the Z = 0 plane.
 */
using System;
using Microsoft.Xna.Framework;
using FormationGamePrototype.Graphics;
using FormationGamePrototype.Helper;

namespace FormationGamePrototype.World
{
  public class SteeringObject : GameComponent
  {
    protected SimpleModel m_Model;
    protected float m_Mass;
    protected Vector2 m_Position;
    protected Vector2 m_Velocity;

    protected float m_MaxForce;
    protected float m_MaxSpeed;
    protected float m_Direction;
    protected float m_Drag;

    public SteeringObject( Game game ) : base( game )
    {
      m_Model = new SimpleModel( game );
      // The model draws from this point on even if this object is never added to Components;
      // Destroy removes it.
      game.Components.Add( m_Model );

      m_Mass = 10.0f;
      m_Position = Vector2.Zero;
      m_Velocity = Vector2.Zero;
      m_MaxForce = 200.0f;
      m_MaxSpeed = 100.0f;
      m_Direction = 0.0f;
      m_Drag = 0.25f;
    }

    public void Destroy()
    {
      Game.Components.Remove( m_Model );
    }

    public SimpleModel Model
    {
      get { return m_Model; }
    }

    public Vector2 Position
    {
      get { return m_Position; }
      set { m_Position = value; }
    }

    public Vector2 Velocity
    {
      get { return m_Velocity; }
    }

    /// <summary>
    /// Scales a vector down to length maxVal, keeping its direction; shorter vectors, including
    /// zero, come back unchanged.
    /// </summary>
    protected Vector2 Truncate( Vector2 inVec, float maxVal )
    {
      Vector2 returnVec = inVec;
      if( returnVec.Length() > maxVal )
      {
        returnVec.Normalize();
        returnVec = returnVec * maxVal;
      }

      return returnVec;
    }

    public override void Initialize()
    {
      base.Initialize();
    }

    public void ApplySteeringForce( Vector2 steeringVector )
    {
      Vector2 vec = Truncate( steeringVector, m_MaxForce );

      // A 300-unit force is first clamped to 200, giving an acceleration of 20; the velocity is
      // then capped at 100.
      Vector2 accel = vec / m_Mass;
      accel = Truncate( accel, m_MaxSpeed );
      m_Velocity = Truncate( m_Velocity + accel, m_MaxSpeed );

      // Force (green) and velocity (red) are drawn ten times longer and queued for Game1.Draw to
      // render and clear.
      DebugLine.Draw( m_Position, m_Position + ( vec * 10.0f ), Microsoft.Xna.Framework.Graphics.Color.Green );
      DebugLine.Draw( m_Position, m_Position + ( m_Velocity * 10.0f ), Microsoft.Xna.Framework.Graphics.Color.Red );
    }

    public override void Update( GameTime gameTime )
    {
      m_Position += m_Velocity;
      m_Model.Position = new Vector3( m_Position, 0.0f );

      // Each update keeps 87.5% of the velocity (0.5 × 0.25 drag). With 20 added every update,
      // velocity reaches the maximum speed of 100, a move of 100 per update, and 87.5 after drag.
      m_Velocity -= 0.5f * m_Velocity * m_Drag;

      base.Update( gameTime );
    }
  }
}
