/*
 * Draws one loaded model with default lighting at a given position and Y-axis rotation, using view
 * and projection matrices set from outside. LoadModel must run before the first Draw, and the
 * matrices must be set before each Draw that should use them.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace FormationGamePrototype.Graphics
{
  public class SimpleModel : DrawableGameComponent
  {
    private Model myModel;
    private Matrix viewMatrix;
    private Matrix projectionMatrix;

    private Vector3 modelPosition = Vector3.Zero;
    private float modelRotation = 0.0f;

    public SimpleModel( Game game ) : base( game )
    {
    }

    public override void Initialize()
    {
      base.Initialize();
    }

    public void LoadModel( ContentManager content, string modelPath )
    {
      myModel = content.Load<Model>( modelPath );
    }

    public override void Update( GameTime gameTime )
    {
      base.Update( gameTime );
    }

    public Vector3 Position
    {
      get { return modelPosition; }
      set { modelPosition = value; }
    }

    public float Rotation
    {
      get { return modelRotation; }
      set { modelRotation = value; }
    }

    public void SetViewMatrix( Matrix view )
    {
      viewMatrix = view;
    }

    public void SetProjectionMatrix( Matrix projection )
    {
      projectionMatrix = projection;
    }

    public override void Draw( GameTime gameTime )
    {
      Matrix[] transforms = new Matrix[myModel.Bones.Count];
      myModel.CopyAbsoluteBoneTransformsTo( transforms );

      foreach( ModelMesh mesh in myModel.Meshes )
      {
        // The foreach casts each effect, so every mesh effect must be a BasicEffect.
        foreach( BasicEffect effect in mesh.Effects )
        {
          effect.EnableDefaultLighting();
          // Each mesh is placed by its bone's absolute transform, then rotated about Y by
          // modelRotation in radians, then moved to modelPosition, since XNA multiplies row
          // vectors left to right.
          effect.World = transforms[mesh.ParentBone.Index] * Matrix.CreateRotationY( modelRotation ) * Matrix.CreateTranslation( modelPosition );
          effect.View = viewMatrix;
          effect.Projection = projectionMatrix;
        }
        mesh.Draw();
      }

      base.Draw( gameTime );
    }
  }
}
