// Stand-in for the XNA Framework 1.0 (see README.md): the vector and matrix math that the game
// calls, with real arithmetic. Matrix hands on to System.Numerics.Matrix4x4, which keeps the same
// row-vector order.
using System;
using System.Globalization;
using System.Numerics;

namespace Microsoft.Xna.Framework
{
    public struct Vector2
    {
        public float X;
        public float Y;

        public Vector2( float x, float y )
        {
            X = x;
            Y = y;
        }

        public static Vector2 Zero
        {
            get { return new Vector2( 0.0f, 0.0f ); }
        }

        public float Length()
        {
            return (float)Math.Sqrt( X * X + Y * Y );
        }

        public void Normalize()
        {
            float length = Length();
            X /= length;
            Y /= length;
        }

        public static float Distance( Vector2 value1, Vector2 value2 )
        {
            return ( value1 - value2 ).Length();
        }

        public static Vector2 operator +( Vector2 a, Vector2 b ) { return new Vector2( a.X + b.X, a.Y + b.Y ); }
        public static Vector2 operator -( Vector2 a, Vector2 b ) { return new Vector2( a.X - b.X, a.Y - b.Y ); }
        public static Vector2 operator *( Vector2 v, float s ) { return new Vector2( v.X * s, v.Y * s ); }
        public static Vector2 operator *( float s, Vector2 v ) { return new Vector2( v.X * s, v.Y * s ); }
        public static Vector2 operator /( Vector2 v, float s ) { return new Vector2( v.X / s, v.Y / s ); }

        public override string ToString()
        {
            // Invariant culture here; XNA formats with the current culture, so decimal separators
            // can differ.
            return String.Format( CultureInfo.InvariantCulture, "{{X:{0} Y:{1}}}", X, Y );
        }
    }

    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3( float x, float y, float z )
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3( Vector2 value, float z ) : this( value.X, value.Y, z )
        {
        }

        public static Vector3 Zero
        {
            get { return new Vector3( 0.0f, 0.0f, 0.0f ); }
        }

        public static Vector3 Up
        {
            get { return new Vector3( 0.0f, 1.0f, 0.0f ); }
        }

        internal System.Numerics.Vector3 ToNumerics()
        {
            return new System.Numerics.Vector3( X, Y, Z );
        }

        public override string ToString()
        {
            return String.Format( CultureInfo.InvariantCulture, "{{X:{0} Y:{1} Z:{2}}}", X, Y, Z );
        }
    }

    public struct Matrix
    {
        private Matrix4x4 value;

        private Matrix( Matrix4x4 value )
        {
            this.value = value;
        }

        public static Matrix Identity
        {
            get { return new Matrix( Matrix4x4.Identity ); }
        }

        public Vector3 Translation
        {
            get { return new Vector3( value.M41, value.M42, value.M43 ); }
        }

        public static Matrix CreateLookAt( Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector )
        {
            return new Matrix( Matrix4x4.CreateLookAt( cameraPosition.ToNumerics(), cameraTarget.ToNumerics(), cameraUpVector.ToNumerics() ) );
        }

        public static Matrix CreatePerspectiveFieldOfView( float fieldOfView, float aspectRatio, float nearPlaneDistance, float farPlaneDistance )
        {
            return new Matrix( Matrix4x4.CreatePerspectiveFieldOfView( fieldOfView, aspectRatio, nearPlaneDistance, farPlaneDistance ) );
        }

        public static Matrix CreateRotationY( float radians )
        {
            return new Matrix( Matrix4x4.CreateRotationY( radians ) );
        }

        public static Matrix CreateTranslation( Vector3 position )
        {
            return new Matrix( Matrix4x4.CreateTranslation( position.ToNumerics() ) );
        }

        public static Matrix operator *( Matrix a, Matrix b )
        {
            return new Matrix( a.value * b.value );
        }
    }

    public static class MathHelper
    {
        public static float ToRadians( float degrees )
        {
            return degrees * ( (float)Math.PI / 180.0f );
        }
    }
}
