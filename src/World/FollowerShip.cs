/*
 * Steers a follower toward its assigned dock point beside its parent ship. Each Update picks one
 * of three behaviors: flee when within 2000 units of the parent, arrive when more than 1000 units
 * from the dock target, and otherwise a small random wobble around the previous force direction.
 * The chosen force goes through ApplySteeringForce, and base.Update then moves the ship by its
 * velocity. PlayerShip sets DockPoint whenever its formation changes.
 */
using System;
using Microsoft.Xna.Framework;
using FormationGamePrototype.Helper;

namespace FormationGamePrototype.World
{
    public class FollowerShip : SteeringObject
    {
        protected PlayerShip m_Parent;
        /// <summary>
        /// Offset from the parent's position, assigned by PlayerShip.
        /// </summary>
        protected Vector2 m_DockPoint;

        protected Vector2 m_LastSteeringForce;

        /// <summary>
        /// Seeded on the first Update from real elapsed ticks, since gameTime is only available
        /// there.
        /// </summary>
        private Random randomNum;

        public FollowerShip( Game game, PlayerShip ship ) : base( game )
        {
            m_Parent = ship;
            m_DockPoint = Vector2.Zero;
            randomNum = null;
        }

        public PlayerShip Parent
        {
            get { return m_Parent; }
        }

        public Vector2 DockPoint
        {
            get { return m_DockPoint; }
            set { m_DockPoint = value; }
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update( GameTime gameTime )
        {
            if (randomNum == null)
            {
                randomNum = new Random((int)gameTime.TotalRealTime.Ticks);
            }

            Vector2 pos = Position;
            // The target leads the parent by one Update of its velocity, the distance the parent
            // moves next Update.
            Vector2 dockPos = m_Parent.Position + m_DockPoint + (m_Parent.Velocity);
            Vector2 steeringForce = Vector2.Zero;

            // Steering strategy: If we are too close to the ship, flee from it.
            if ( Math.Abs(Vector2.Distance(m_Parent.Position, pos)) < 2000.0f )
            {
                // Flee takes the unit vector toward the parent times m_MaxForce, subtracts the
                // ship's own velocity and negates the result. At rest at (1000, 0) with the parent
                // at the origin, this gives (200, 0), pushing away.
                steeringForce = m_Parent.Position - pos;
                steeringForce.Normalize();
                steeringForce *= m_MaxForce;
                steeringForce = (-1.0f) * (steeringForce - m_Velocity);
            } 
            // Steering strategy: If we are far from the target docking position, use arrive.
            else if( Math.Abs(Vector2.Distance( dockPos, pos ) ) > 1000.0f)
            {
                Vector2 targetDelta = dockPos - pos;
                float distance = targetDelta.Length();

                // Inside this branch the distance exceeds 1000, so the ramp is always above
                // m_MaxForce and the clip holds it at 200: 1500 units gives 300, clipped to 200.
                // The desired velocity therefore has length 200, pointing toward the target.
                float ramped_speed = m_MaxForce * (distance / 1000.0f);
                float clipped_speed = ramped_speed;
                if (clipped_speed > m_MaxForce)
                {
                    clipped_speed = m_MaxForce;
                }
                Vector2 desired_velocity = (clipped_speed / distance) * targetDelta;               
                steeringForce = desired_velocity - m_Velocity;                
            }
            else // Steering strategy: if we're making normal progress toward our docking position, strafe-wobble.
            {
                // Next(15) gives 0 to 14, so the offset runs from -7 to 7 degrees.
                int wobbleDegree = randomNum.Next(15) - 7;
                float wobbleAngle = (wobbleDegree * (float)Math.PI) / 180.0f;

                // This is a bit of velocity orienting.
                float lastSteeringAngle = (float)Math.Atan2(m_LastSteeringForce.Y, m_LastSteeringForce.X);
                wobbleAngle += lastSteeringAngle;

                // 0.025 × 200 gives a force of 5, which becomes an acceleration of 0.5 with mass
                // 10.
                steeringForce = new Vector2(m_MaxForce * 0.025f * (float)Math.Cos( wobbleAngle ), m_MaxForce * 0.025f * (float)Math.Sin( wobbleAngle ) );
            }
            
            // Apply steering vector.
            ApplySteeringForce(steeringForce);
            // Store for later.
            m_LastSteeringForce = steeringForce;

            base.Update( gameTime );
        }
    }
}
