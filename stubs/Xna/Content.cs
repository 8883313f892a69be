// Stand-in for the XNA Framework 1.0 (see README.md): content loading. An asset is the file
// name + ".xnb" under the program's folder; the placeholder files there are blank.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        private Dictionary<string, object> loaded = new Dictionary<string, object>();

        public ContentManager( IServiceProvider serviceProvider )
        {
        }

        /// <summary>
        /// Gives the asset loaded before under this name, else reads it; a missing file fails with
        /// an error that names it.
        /// </summary>
        public T Load<T>( string assetName )
        {
            object asset;
            if( !loaded.TryGetValue( assetName, out asset ) )
            {
                string path = Path.Combine( AppContext.BaseDirectory, assetName.Replace( '\\', Path.DirectorySeparatorChar ) + ".xnb" );
                if( !File.Exists( path ) )
                {
                    throw new FileNotFoundException( "Content file not found: " + path, path );
                }
                asset = Activator.CreateInstance( typeof( T ), true );
                loaded[assetName] = asset;
            }
            return (T)asset;
        }

        public void Unload()
        {
            loaded.Clear();
        }
    }
}
