// Stand-in for the XNA Framework 1.0 (see README.md): the game loop and its components. There is no
// window: each line read from Console.In is one frame and names the keys held during it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public enum PlayerIndex
    {
        One
    }

    public class GameTime
    {
        private TimeSpan totalRealTime;

        public GameTime( TimeSpan totalRealTime )
        {
            this.totalRealTime = totalRealTime;
        }

        public TimeSpan TotalRealTime
        {
            get { return totalRealTime; }
        }
    }

    public class GameComponent
    {
        private Game game;

        public GameComponent( Game game )
        {
            this.game = game;
        }

        public Game Game
        {
            get { return game; }
        }

        public virtual void Initialize()
        {
        }

        public virtual void Update( GameTime gameTime )
        {
        }
    }

    public class DrawableGameComponent : GameComponent
    {
        public DrawableGameComponent( Game game ) : base( game )
        {
        }

        public virtual void Draw( GameTime gameTime )
        {
        }
    }

    /// <summary>
    /// A component added once the game is initialized is initialized as it is added.
    /// </summary>
    public class GameComponentCollection : Collection<GameComponent>
    {
        private Game game;

        internal GameComponentCollection( Game game )
        {
            this.game = game;
        }

        protected override void InsertItem( int index, GameComponent item )
        {
            base.InsertItem( index, item );
            if( game.IsInitialized )
            {
                item.Initialize();
            }
        }
    }

    /// <summary>
    /// No services are registered in the stand-in.
    /// </summary>
    public class GameServiceContainer : IServiceProvider
    {
        /// <summary>
        /// Gives null for every type in this stub, unlike XNA, where a service added with
        /// AddService, such as the graphics device manager, is returned.
        /// </summary>
        public object GetService( Type serviceType )
        {
            return null;
        }
    }

    public class GraphicsDeviceManager
    {
        private GraphicsDevice graphicsDevice = new GraphicsDevice();

        /// <summary>
        /// The game is ignored here, while XNA's manager adds itself to that game's Services.
        /// </summary>
        public GraphicsDeviceManager( Game game )
        {
        }

        public GraphicsDevice GraphicsDevice
        {
            get { return graphicsDevice; }
        }
    }

    public class Game : IDisposable
    {
        private GameComponentCollection components;
        private GameServiceContainer services = new GameServiceContainer();
        private bool isInitialized;
        private bool exiting;

        public Game()
        {
            components = new GameComponentCollection( this );
        }

        public GameComponentCollection Components
        {
            get { return components; }
        }

        public GameServiceContainer Services
        {
            get { return services; }
        }

        /// <summary>
        /// Has no effect here: every frame is one line of input.
        /// </summary>
        public bool IsFixedTimeStep { get; set; }

        internal bool IsInitialized
        {
            get { return isInitialized; }
        }

        /// <summary>
        /// Initializes, then runs one frame per line of Console.In until Exit or the end of input.
        /// </summary>
        public void Run()
        {
            Stopwatch clock = Stopwatch.StartNew();
            Initialize();
            string line;
            while( !exiting && ( line = Console.In.ReadLine() ) != null )
            {
                Keyboard.SetFrame( line );
                GameTime gameTime = new GameTime( clock.Elapsed );
                Update( gameTime );
                if( !exiting )
                {
                    Draw( gameTime );
                }
            }
            UnloadGraphicsContent( true );
        }

        public void Exit()
        {
            exiting = true;
        }

        protected virtual void Initialize()
        {
            isInitialized = true;
            foreach( GameComponent component in new List<GameComponent>( components ) )
            {
                component.Initialize();
            }
            LoadGraphicsContent( true );
        }

        protected virtual void LoadGraphicsContent( bool loadAllContent )
        {
        }

        protected virtual void UnloadGraphicsContent( bool unloadAllContent )
        {
        }

        protected virtual void Update( GameTime gameTime )
        {
            // Every component is updated, in list order, here; XNA skips those not Enabled and
            // orders by UpdateOrder.
            foreach( GameComponent component in new List<GameComponent>( components ) )
            {
                component.Update( gameTime );
            }
        }

        protected virtual void Draw( GameTime gameTime )
        {
            // XNA draws only Visible components, ordered by DrawOrder; here every drawable one is
            // drawn in list order.
            foreach( GameComponent component in new List<GameComponent>( components ) )
            {
                DrawableGameComponent drawable = component as DrawableGameComponent;
                if( drawable != null )
                {
                    drawable.Draw( gameTime );
                }
            }
        }

        /// <summary>
        /// Nothing is held that needs releasing.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
