/*
 * Checks the formation and steering rules without running a game. Ships are built against a Game1
 * that never runs, Initialize and Update are called by hand, and GameTime is always zero. The
 * expected velocities are non-zero all the same, so one Update is one step whatever the elapsed
 * time.
 */
using System;
using System.Collections.Generic;
using FormationGamePrototype.World;
using Microsoft.Xna.Framework;
using Xunit;

namespace FormationGamePrototype.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// xUnit builds a new instance of the test class for each test, so each test gets its own
        /// Game1.
        /// </summary>
        private Game1 game = new Game1();

        private PlayerShip NewPlayer()
        {
            PlayerShip player = new PlayerShip( game );
            player.Initialize();
            return player;
        }

        [Fact]
        public void FollowerIGetsEntryIOfFormationKAndATenthIsRefused()
        {
            PlayerShip player = NewPlayer();
            List<FollowerShip> followers = new List<FollowerShip>();
            for( int k = 1; k <= 9; k++ )
            {
                followers.Add( new FollowerShip( game, player ) );
                Assert.True( player.PushFollower( followers[k - 1] ) );
                // After the k-th push every follower holds entry i of the k-ship formation, so all
                // dock points change with each push; k = 2 and k = 4 are spot checks.
                if( k == 2 )
                {
                    Assert.Equal( new Vector2( -1500.0f, 2000.0f ), followers[0].DockPoint );
                    Assert.Equal( new Vector2( -1500.0f, -2000.0f ), followers[1].DockPoint );
                }
                if( k == 4 )
                {
                    Assert.Equal( new Vector2( 2000.0f, -2000.0f ), followers[0].DockPoint );
                    Assert.Equal( new Vector2( -2000.0f, -2000.0f ), followers[3].DockPoint );
                }
            }

            // The tenth push is refused and moves no one: the dock points below are those of the
            // nine-ship formation, and the ninth follower is still the last.
            Assert.False( player.PushFollower( new FollowerShip( game, player ) ) );
            Assert.Equal( new Vector2( 2500.0f, 2500.0f ), followers[0].DockPoint );
            Assert.Equal( new Vector2( 4500.0f, 0.0f ), followers[1].DockPoint );
            Assert.Equal( new Vector2( -3500.0f, -5500.0f ), followers[8].DockPoint );
            Assert.Same( followers[8], player.PopFollower() );
        }

        [Fact]
        public void PopFollowerGivesTheLastOneAndShrinksTheFormation()
        {
            PlayerShip player = NewPlayer();
            FollowerShip first = new FollowerShip( game, player );
            FollowerShip second = new FollowerShip( game, player );
            player.PushFollower( first );
            player.PushFollower( second );

            Assert.Same( second, player.PopFollower() );
            // With one follower left, it takes the single-ship entry.
            Assert.Equal( new Vector2( 3500.0f, 0.0f ), first.DockPoint );
            Assert.Same( first, player.PopFollower() );
            Assert.Null( player.PopFollower() );
        }

        /// <summary>
        /// The player sits at the origin and the dock point is 5000 to its left, so fleeing pushes
        /// right and arriving from its right pushes left.
        /// </summary>
        private Vector2 VelocityAfterOneUpdateFrom( Vector2 position )
        {
            FollowerShip follower = new FollowerShip( game, NewPlayer() );
            follower.DockPoint = new Vector2( -5000.0f, 0.0f );
            follower.Position = position;
            follower.Update( new GameTime( TimeSpan.Zero ) );
            return follower.Velocity;
        }

        [Fact]
        public void FollowerFleesNearThePlayerElseArrivesElseWobbles()
        {
            // Full force of 200 over mass 10, then 87.5% kept.
            Assert.Equal( new Vector2( 17.5f, 0.0f ), VelocityAfterOneUpdateFrom( new Vector2( 1000.0f, 0.0f ) ) );
            Assert.Equal( new Vector2( -17.5f, 0.0f ), VelocityAfterOneUpdateFrom( new Vector2( 2500.0f, 0.0f ) ) );
            // A force of 5 within 7 degrees of +X.
            Vector2 wobble = VelocityAfterOneUpdateFrom( new Vector2( -5500.0f, 0.0f ) );
            Assert.Equal( 0.4375f, wobble.Length(), 4 );
            // Cos 7° is about 0.9925, so a force within 7 degrees of +X keeps X above 0.4375 ×
            // 0.9925 ≈ 0.434; 0.4375 itself is 5 / 10 × 0.875.
            Assert.True( wobble.X > 0.43f );
        }

        [Fact]
        public void ForceIsTruncatedTo200AndVelocityKeeps87AndAHalfPercent()
        {
            SteeringObject ship = new SteeringObject( game );
            // (3000, 4000) has length 5000; truncated to 200 in the same direction it is (120,
            // 160), which over mass 10 adds (12, 16) to the velocity.
            ship.ApplySteeringForce( new Vector2( 3000.0f, 4000.0f ) );
            ship.Update( new GameTime( TimeSpan.Zero ) );

            // The position moves by the full (12, 16) and only then is 87.5% of the velocity kept,
            // giving (10.5, 14); with drag first, the position would be 10.5.
            Assert.Equal( 12.0f, ship.Position.X, 3 );
            Assert.Equal( 16.0f, ship.Position.Y, 3 );
            Assert.Equal( 10.5f, ship.Velocity.X, 3 );
            Assert.Equal( 14.0f, ship.Velocity.Y, 3 );
        }
    }
}
