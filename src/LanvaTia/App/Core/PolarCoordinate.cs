/*
 * Describes a point around a center in the XY plane, built either from a radius and angle in
 * degrees or from an offset vector. Both constructors fill every property, so radius, angle in
 * both units and position describe the same point.
 */
using UnityEngine;

namespace LanvaTia.App.Core
{
	public class PolarCoordinate
	{
		public float Radius { get; private set; }
		public float Degrees { get; private set; }
		public float Radians { get; private set; }

		public Vector3 Center { get; private set; }
		public Vector3 Position { get; private set; }

		public PolarCoordinate( Vector3 center, float radius, float degrees)
		{
			this.Radius = radius;
			this.Degrees = degrees;
			this.Radians = degrees * Mathf.Deg2Rad;

			this.Center = center;
			this.Position = Center + new Vector3( radius * Mathf.Cos( Radians ), radius * Mathf.Sin( Radians ), 0 );

		}
		
		public PolarCoordinate( Vector3 center, Vector3 centerOffset )
		{
			this.Center = center;
			this.Position = Center + centerOffset;

			// The z part of the offset moves Position but is left out of the radius and angle.
			this.Radius = (new Vector2(centerOffset.x, centerOffset.y)).magnitude;
			this.Radians = Mathf.Atan2( centerOffset.y, centerOffset.x);
			this.Degrees = this.Radians * Mathf.Rad2Deg;

			// Atan2 gives -180 to 180 degrees, so an offset of (0, -1) yields -90, turned into 270
			// here; only Degrees is wrapped, and Radians keeps the signed value.
			if( this.Degrees < 0 )
				this.Degrees += 360.0f;
		}

	}
}
