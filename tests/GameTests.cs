using System;
using System.IO;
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
    }
}
