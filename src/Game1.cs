/*
 * Sets up the prototype's game loop. One player ship is created at start, and follower ships are
 * created and removed at run time on key presses. Each frame, Update prints help text, reads
 * edge-triggered keys for exit, the debug toggles, add and remove, then lets the registered
 * components update. Every ship sits in modelList, which Draw walks to give each ship's model the
 * shared view and projection before base.Draw renders the model components. Ships register their
 * own models in Components, so a rejected or removed follower must call Destroy to stop its model
 * being drawn.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;
using FormationGamePrototype.World;
using FormationGamePrototype.Graphics;
using FormationGamePrototype.Helper;

namespace FormationGamePrototype
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Game
    {
        private const uint PLAYER_MODEL_COUNT = 6;

        /// <summary>
        /// Owns the graphics device: DebugText and DebugLine load their resources from it, and Draw
        /// clears the screen through it.
        /// </summary>
        private GraphicsDeviceManager graphics;
        /// <summary>
        /// Loads every ship model, and UnloadGraphicsContent unloads all of them at once.
        /// </summary>
        private ContentManager content;

        private PlayerShip playerModel;

        /// <summary>
        /// Holds the player plus every accepted follower, so its count minus one is the follower
        /// count; PlayerShip allows at most nine followers, so it holds at most ten entries.
        /// </summary>
        private List<SteeringObject> modelList;

        /// <summary>
        /// Viewport width over height, recomputed on every LoadGraphicsContent call, including
        /// calls with loadAllContent false.
        /// </summary>
        private float aspectRatio;

        /// <summary>
        /// The camera sits 30000 units out on Z looking at the origin, while ships move on the Z =
        /// 0 plane, well inside the 50000 far plane set in Draw.
        /// </summary>
        private Vector3 cameraPosition = new Vector3( 0.0f, 0.0f, 30000.0f );

        /// <summary>
        /// One latch per key so that holding a key acts only once: it is set on the first frame the
        /// key is down and cleared once the key is up.
        /// </summary>
        private bool AddKeyPressed;
        private bool DeleteKeyPressed;
        private bool F1KeyPressed;
        private bool F2KeyPressed;

        public Game1()
        {
            // Update runs once per frame at a variable rate, and ships add their velocity to their
            // position once per Update, so on-screen speed follows the frame rate.
            IsFixedTimeStep = false;

            AddKeyPressed = false;
            DeleteKeyPressed = false;
            F1KeyPressed = false;
            F2KeyPressed = false;

            graphics = new GraphicsDeviceManager( this );
            content = new ContentManager( Services );

            modelList = new List<SteeringObject>( 16 );

            // The player is the first entry in modelList and is updated as a component; the
            // SteeringObject constructor has already registered its model.
            playerModel = new PlayerShip( this );
            Components.Add( playerModel );
            modelList.Add( playerModel );
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadGraphicsContent( bool loadAllContent )
        {
            // Resources load only when all content is requested; other calls only refresh the
            // aspect ratio.
            if( loadAllContent )
            {
                // Initialize our debug systems.
                DebugText.LoadResources( graphics, content );
                DebugLine.LoadResources( graphics );

                // Now put the player ship in the scene.
                playerModel.Model.LoadModel( content, @"Content\Models\p1_wedge" );
                playerModel.Position = new Vector2( -1500.0f, 1750.0f );
                // -90 degrees in radians, about -1.5708, which SimpleModel.Draw applies about the
                // Y axis.
                playerModel.Model.Rotation = -90.0f * ( ( (float)Math.PI ) / 180.0f );
            }
            aspectRatio = (float)graphics.GraphicsDevice.Viewport.Width / graphics.GraphicsDevice.Viewport.Height;
        }

        protected override void UnloadGraphicsContent( bool unloadAllContent )
        {
            if( unloadAllContent )
            {
                content.Unload();
            }
        }

        protected override void Update( GameTime gameTime )
        {
            DebugText.Output( "Formation Prototype(Press ESC to exit)" );
            DebugText.Output( "Press F1 to toggle debut text.  Press F2 to toggle debug lines." );
            DebugText.Output( "Move via arrow keys. Press A to add ship. Press D to remove ship." );
            // modelList.Count - 1 leaves out the player; with three followers the list holds four
            // entries.
            DebugText.Output( "Follower Count: {0} Max: {1}", modelList.Count - 1, playerModel.MaximumFollowerCount );

            // Escape or the first gamepad's Back button exits.
            if( GamePad.GetState( PlayerIndex.One ).Buttons.Back == ButtonState.Pressed || Keyboard.GetState().IsKeyDown( Keys.Escape ) ) Exit();

            // F1 = Toggle debug text.
            if( Keyboard.GetState().IsKeyDown( Keys.F1 ) && !F1KeyPressed )
            {
                DebugText.Visible = !DebugText.Visible;
                F1KeyPressed = true;
            }
            else if( Keyboard.GetState().IsKeyUp( Keys.F1 ) && F1KeyPressed )
            {
                F1KeyPressed = false;
            }

            // F2 = Toggle debug lines.
            if( Keyboard.GetState().IsKeyDown( Keys.F2 ) && !F2KeyPressed )
            {
                DebugLine.Visible = !DebugLine.Visible;
                F2KeyPressed = true;
            }
            else if( Keyboard.GetState().IsKeyUp( Keys.F2 ) && F2KeyPressed )
            {
                F2KeyPressed = false;
            }

            // A = Add ship.
            if( Keyboard.GetState().IsKeyDown( Keys.A ) && !AddKeyPressed )
            {
                // Setting the latch before the call makes AddFollower run once per press, not once
                // per frame while A is held.
                AddKeyPressed = true;
                AddFollower();
            }
            else if( Keyboard.GetState().IsKeyUp( Keys.A ) && AddKeyPressed )
            {
                AddKeyPressed = false;
            }

            // D = Delete ship.
            if( Keyboard.GetState().IsKeyDown( Keys.D ) && !DeleteKeyPressed )
            {
                DeleteKeyPressed = true;
                DeleteFollower();
            }
            else if( Keyboard.GetState().IsKeyUp( Keys.D ) && DeleteKeyPressed )
            {
                DeleteKeyPressed = false;
            }

            // Updates every registered component, which moves the player and followers and queues
            // their debug lines for Draw.
            base.Update( gameTime );
        }

        /// <summary>
        /// Builds a follower tied to the player, gives it one of three models at random, and keeps
        /// it only if PushFollower finds it a formation slot.
        /// </summary>
        public void AddFollower( )
        {
            FollowerShip follower = new FollowerShip(this, playerModel);
            // Next(3) returns 0, 1 or 2, so exactly one of the three model loads runs.
            Random r = new Random();
            int random_mesh = r.Next(3);
            if (random_mesh == 0)
            {
                follower.Model.LoadModel(content, @"Content\Models\p2_wedge");
            }
            else if (random_mesh == 1)
            {
                follower.Model.LoadModel(content, @"Content\Models\p2_saucer");
            }
            else if (random_mesh == 2)
            {
                follower.Model.LoadModel(content, @"Content\Models\p1_saucer");
            }
            follower.Model.Rotation = -90.0f * ((float)Math.PI / 180.0f);
            // PushFollower returns false once nine followers exist. The FollowerShip itself was
            // never added to Components, but its model was, so Destroy removes that model.
            if (playerModel.PushFollower(follower))
            {
                // Add the new ship to our update components and our model list
                Components.Add(follower);
                modelList.Add(follower);
            }
            else
            {
                follower.Destroy();
            }
        }

        /// <summary>
        /// Pops the newest follower; the pop also reassigns the remaining followers to the smaller
        /// formation. A null result means there were no followers, and nothing else happens.
        /// </summary>
        public void DeleteFollower( )
        {
            FollowerShip follower = playerModel.PopFollower();
            if( follower != null )
            {
              // Remove the deleted ship from updates and echo list.
              Components.Remove( follower );
              modelList.Remove( follower );
              follower.Destroy();
            }
        }

        /// <summary>
        /// Each model must receive the matrices before base.Draw, which draws the SimpleModel
        /// components with whatever view and projection they last received.
        /// </summary>
        protected override void Draw( GameTime gameTime )
        {
            graphics.GraphicsDevice.Clear( Color.CornflowerBlue );

            Matrix view = Matrix.CreateLookAt( cameraPosition, Vector3.Zero, Vector3.Up );
            Matrix projection = Matrix.CreatePerspectiveFieldOfView( MathHelper.ToRadians( 45.0f ), aspectRatio, 1.0f, 50000.0f );
            foreach( SteeringObject model in modelList )
            {
                model.Model.SetViewMatrix( view );
                model.Model.SetProjectionMatrix( projection );
            }

            // Now set the view and project for our debug viz.
            DebugLine.SetViewMatrix( view );
            DebugLine.SetProjectionMatrix( projection );

            // Now draw the debug lines.
            DebugLine.DrawLines( graphics );

            // Show the debug text after everything else.
            DebugText.DrawStrings();

            // Renders the drawable components, which include every ship model.
            base.Draw( gameTime );
        }
    }
}
