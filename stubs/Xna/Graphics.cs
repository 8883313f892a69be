// Stand-in for the XNA Framework 1.0 (see README.md): graphics. There is no GPU: the device prints
// to standard output what a frame draws, one line for the clear that opens the frame, one for each
// line drawn, one for each string and one for each model mesh.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.Xna.Framework.Graphics
{
    public struct Color
    {
        private byte r;
        private byte g;
        private byte b;

        private Color( byte r, byte g, byte b )
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public static Color Black { get { return new Color( 0, 0, 0 ); } }
        public static Color Red { get { return new Color( 255, 0, 0 ); } }
        public static Color Green { get { return new Color( 0, 128, 0 ); } }
        public static Color CornflowerBlue { get { return new Color( 100, 149, 237 ); } }

        public override string ToString()
        {
            return String.Format( CultureInfo.InvariantCulture, "{{R:{0} G:{1} B:{2} A:255}}", r, g, b );
        }
    }

    public struct Viewport
    {
        public int Width;
        public int Height;
    }

    public enum PrimitiveType
    {
        LineList
    }

    public enum ResourceUsage
    {
        None
    }

    public enum ResourceManagementMode
    {
        Automatic
    }

    public enum SpriteEffects
    {
        None
    }

    public class GraphicsDevice
    {
        private int frame;

        public Viewport Viewport
        {
            // Always 800 by 600 in this stub; XNA's viewport follows the device's back buffer.
            get { return new Viewport { Width = 800, Height = 600 }; }
        }

        public VertexDeclaration VertexDeclaration { get; set; }

        public void Clear( Color color )
        {
            frame++;
            Console.WriteLine( "Frame {0}: Clear {1}", frame, color );
        }

        /// <summary>
        /// Prints each line of the list: the two vertices its pair of indices names, and its colour.
        /// </summary>
        public void DrawUserIndexedPrimitives( PrimitiveType primitiveType, VertexPositionColor[] vertexData, int vertexOffset, int numVertices, short[] indexData, int indexOffset, int primitiveCount )
        {
            // primitiveType and numVertices are ignored: every primitive is taken as a line of two
            // indices, and only the start vertex's colour is printed.
            for( int line = 0; line < primitiveCount; line++ )
            {
                VertexPositionColor start = vertexData[vertexOffset + indexData[indexOffset + 2 * line]];
                VertexPositionColor end = vertexData[vertexOffset + indexData[indexOffset + 2 * line + 1]];
                Console.WriteLine( "Line {0} to {1} {2}", start.Position, end.Position, start.Color );
            }
        }
    }

    public struct VertexElement
    {
    }

    public class VertexDeclaration
    {
        public VertexDeclaration( GraphicsDevice graphicsDevice, VertexElement[] elements )
        {
        }
    }

    public struct VertexPositionColor
    {
        public Vector3 Position;
        public Color Color;

        /// <summary>
        /// A position and a colour.
        /// </summary>
        public static readonly VertexElement[] VertexElements = new VertexElement[2];
        public const int SizeInBytes = 16;

        public VertexPositionColor( Vector3 position, Color color )
        {
            Position = position;
            Color = color;
        }
    }

    /// <summary>
    /// Lines are drawn from the caller's arrays, so nothing is uploaded here.
    /// </summary>
    public class VertexBuffer
    {
        public VertexBuffer( GraphicsDevice graphicsDevice, int sizeInBytes, ResourceUsage usage, ResourceManagementMode resourceManagementMode )
        {
        }

        public void SetData<T>( T[] data )
        {
        }

        public void Dispose()
        {
        }
    }

    public class EffectPool
    {
    }

    public class EffectPass
    {
        public void Begin()
        {
        }

        public void End()
        {
        }
    }

    public class EffectTechnique
    {
        private List<EffectPass> passes = new List<EffectPass> { new EffectPass() };

        public List<EffectPass> Passes
        {
            get { return passes; }
        }
    }

    public class BasicEffect
    {
        private EffectTechnique currentTechnique = new EffectTechnique();

        public BasicEffect( GraphicsDevice device, EffectPool effectPool )
        {
        }

        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public Vector3 DiffuseColor { get; set; }
        public bool VertexColorEnabled { get; set; }

        public EffectTechnique CurrentTechnique
        {
            get { return currentTechnique; }
        }

        public void EnableDefaultLighting()
        {
        }

        public void Begin()
        {
        }

        public void End()
        {
        }
    }

    public class ModelBone
    {
        public int Index
        {
            get { return 0; }
        }
    }

    public class ModelMesh
    {
        private ModelBone parentBone;
        private List<BasicEffect> effects = new List<BasicEffect> { new BasicEffect( null, null ) };

        internal ModelMesh( ModelBone parentBone )
        {
            this.parentBone = parentBone;
        }

        public ModelBone ParentBone
        {
            get { return parentBone; }
        }

        public List<BasicEffect> Effects
        {
            get { return effects; }
        }

        /// <summary>
        /// Prints the world position the mesh is drawn at.
        /// </summary>
        public void Draw()
        {
            foreach( BasicEffect effect in effects )
            {
                Console.WriteLine( "Model at {0}", effect.World.Translation );
            }
        }
    }

    /// <summary>
    /// A model from a placeholder file: one bone, at the model's origin, and one mesh on it.
    /// </summary>
    public class Model
    {
        private List<ModelBone> bones = new List<ModelBone>();
        private List<ModelMesh> meshes = new List<ModelMesh>();

        internal Model()
        {
            bones.Add( new ModelBone() );
            meshes.Add( new ModelMesh( bones[0] ) );
        }

        public List<ModelBone> Bones
        {
            get { return bones; }
        }

        public List<ModelMesh> Meshes
        {
            get { return meshes; }
        }

        public void CopyAbsoluteBoneTransformsTo( Matrix[] destinationBoneTransforms )
        {
            for( int i = 0; i < bones.Count; i++ )
            {
                // Each bone gets the identity here; XNA gives each bone its Transform combined
                // with those of its parents.
                destinationBoneTransforms[i] = Matrix.Identity;
            }
        }
    }

    /// <summary>
    /// A font from a placeholder file.
    /// </summary>
    public class SpriteFont
    {
        internal SpriteFont()
        {
        }

        public int LineSpacing
        {
            // Fixed at 16 here; XNA reads it from the font.
            get { return 16; }
        }
    }

    public class SpriteBatch
    {
        public SpriteBatch( GraphicsDevice graphicsDevice )
        {
        }

        public void Begin()
        {
        }

        public void End()
        {
        }

        /// <summary>
        /// Prints the text.
        /// </summary>
        public void DrawString( SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth )
        {
            // Font, position, colour, scale and the other arguments are ignored; XNA uses them to
            // place and draw the glyphs.
            Console.WriteLine( text );
        }
    }
}
