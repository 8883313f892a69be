/*
 * Runs whole games of Game1 one line of Console.In per frame and captures what the device and
 * sprite batch print to Console.Out. Each test then checks that text, the components left in
 * game.Components, or both. Frames cuts the captured text at each "Frame " that Clear prints, so
 * frames[n] holds frame n+1 and everything drawn after its clear. Components are read only after
 * Run has returned, so they show the state after the last frame.
 */
using System;
using System.IO;
using System.Linq;
using FormationGamePrototype.Graphics;
using FormationGamePrototype.World;
using Microsoft.Xna.Framework;
using Xunit;

// DebugText, DebugLine and the console are shared by every game.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace FormationGamePrototype.Tests
{
    /// <summary>
    /// Each job runs Game1 as Program.Main does, one line of input a frame.
    /// </summary>
    public class GameTests
    {
        /// <summary>
        /// Console.Out is put back and the game disposed even when Run throws. The game still comes
        /// back through the out parameter, already stopped, so callers can read its components.
        /// </summary>
        private static string Play( string frames, out Game1 game )
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetIn( new StringReader( frames ) );
            Console.SetOut( output );
            try
            {
                using( game = new Game1() )
                {
                    game.Run();
                }
            }
            finally
            {
                Console.SetOut( console );
            }
            return output.ToString();
        }

        private static PlayerShip Player( Game1 game )
        {
            return game.Components.OfType<PlayerShip>().Single();
        }

        private static string[] Frames( string output )
        {
            // For "Frame 1: Clear ...\nLine ...\nFrame 2: ..." the split gives the text before the
            // first clear (here empty), dropped by Skip, then one piece per frame starting with
            // its number.
            return output.Split( "Frame " ).Skip( 1 ).ToArray();
        }

        [Fact]
        public void StartLoadsContentAndPrintsTheFrame()
        {
            Game1 game;
            string output = Play( "\n", out game );

            Assert.Contains( "Formation Prototype(Press ESC to exit)", output );
            Assert.Contains( "Move via arrow keys. Press A to add ship. Press D to remove ship.", output );
            Assert.Contains( "Follower Count: 0 Max: 9", output );
            Assert.Contains( "Player [{X:-1500 Y:1750}]", output );
            Assert.Contains( "Model at {X:-1500 Y:1750 Z:0}", output );
        }

        private static Vector2 PlayerMoveFor( string keys )
        {
            Game1 game;
            // Three frames with the same keys held in a new game; the start position is subtracted
            // to leave only the distance moved.
            Play( keys + "\n" + keys + "\n" + keys + "\n", out game );
            return Player( game ).Position - new Vector2( -1500.0f, 1750.0f );
        }

        [Fact]
        public void ArrowKeysSteerThePlayerAndDiagonalsAreNoFaster()
        {
            Vector2 up = PlayerMoveFor( "Up" );
            Vector2 upRight = PlayerMoveFor( "Up Right" );
            Vector2 downLeft = PlayerMoveFor( "Down Left" );

            Assert.Equal( 0.0f, up.X );
            Assert.True( up.Y > 0.0f );
            Assert.True( upRight.X > 0.0f );
            // Equal X and Y to three decimal places mean a 45 degree path, and the equal length
            // below means the diagonal covers no more ground than a straight press.
            Assert.Equal( upRight.X, upRight.Y, 3 );
            Assert.Equal( up.Length(), upRight.Length(), 3 );
            Assert.True( downLeft.X < 0.0f && downLeft.Y < 0.0f );

            // Held for twelve frames, the player reaches the maximum speed of 100, 87.5 after drag.
            Game1 game;
            Play( String.Concat( Enumerable.Repeat( "Up\n", 12 ) ), out game );
            Assert.Equal( 87.5f, Player( game ).Velocity.Y, 3 );
        }

        [Fact]
        public void APressAddsOneFollowerAndATenthIsRefused()
        {
            Game1 game;
            // The frames are A, A still held, empty, then nine times A and empty, so there are ten
            // presses in all. The held A of frame 2 must not add a second follower, and only nine
            // of the ten presses are accepted.
            string[] frames = Frames( Play( "A\nA\n\n" + String.Concat( Enumerable.Repeat( "A\n\n", 9 ) ), out game ) );

            Assert.Contains( "Follower Count: 1 Max: 9", frames[2] );
            Assert.Equal( 9, game.Components.OfType<FollowerShip>().Count() );
            Assert.Contains( "Follower Count: 9 Max: 9", frames.Last() );
            Assert.Equal( 10, game.Components.OfType<SimpleModel>().Count() );
        }

        [Fact]
        public void DRemovesTheLastFollowerAndTheRestCloseUp()
        {
            Game1 game;
            // The first D comes with no followers and changes nothing. Three presses of A then
            // make three followers, and the last D leaves two, whose dock points are the two-ship
            // entries also checked in RulesTests.
            Play( "D\n\nA\n\nA\n\nA\n\nD\n", out game );

            FollowerShip[] followers = game.Components.OfType<FollowerShip>().ToArray();
            Assert.Equal( 2, followers.Length );
            Assert.Equal( new Vector2( -1500.0f, 2000.0f ), followers[0].DockPoint );
            Assert.Equal( new Vector2( -1500.0f, -2000.0f ), followers[1].DockPoint );
            Assert.Equal( 3, game.Components.OfType<SimpleModel>().Count() );
        }

        [Fact]
        public void FollowersFlyTowardTheirDockPoints()
        {
            Game1 game;
            Play( "A\n" + new string( '\n', 30 ), out game );

            FollowerShip follower = game.Components.OfType<FollowerShip>().Single();
            // The dock point is an offset from the player, so it is added to the player's position
            // before measuring.
            Vector2 dock = Player( game ).Position + follower.DockPoint;
            Assert.True( Vector2.Distance( dock, follower.Position ) < 1000.0f, follower.Position.ToString() );
        }

        /// <summary>
        /// Hidden on the first press, still hidden while held and after release, shown on the next.
        /// </summary>
        private static void AssertTogglesOncePerPress( string key, string drawn )
        {
            Game1 game;
            string[] frames = Frames( Play( key + "\n" + key + "\n\n" + key + "\n", out game ) );

            Assert.DoesNotContain( drawn, frames[0] + frames[1] + frames[2] );
            Assert.Contains( drawn, frames[3] );
        }

        [Fact]
        public void F1TogglesTheDebugTextOncePerPress()
        {
            AssertTogglesOncePerPress( "F1", "Follower Count" );
        }

        [Fact]
        public void F2TogglesTheDebugLinesOncePerPress()
        {
            AssertTogglesOncePerPress( "F2", "Line " );
        }

        [Fact]
        public void EscapeOrThePadsBackButtonEndsTheGame()
        {
            Game1 game;
            // Escape on the second line ends the game in that frame's Update, so Run skips its
            // Draw and reads no more lines, leaving one printed frame; Back on the first line
            // leaves none.
            Assert.Single( Frames( Play( "\nEscape\n\n\n", out game ) ) );
            Assert.Empty( Frames( Play( "GamePad.Back\n\n", out game ) ) );
        }
    }
}
