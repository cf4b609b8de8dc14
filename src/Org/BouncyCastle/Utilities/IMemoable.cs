namespace Org.BouncyCastle.Utilities
{
	/// <summary>
	/// Copy then Reset lets a digest save its state mid-stream and later roll back to it.
	/// </summary>
	public interface IMemoable
	{
		/// <returns>A copy of the object.</returns>
        IMemoable Copy();

        /// <summary>Restore a copied object state into this object.</summary>
		/// <param name="other">an object originally {@link #copy() copied} from an object of the same type as this instance.</param>
		/// <exception cref="InvalidOperationException">if the other object come from a different type to this one.</exception>
		void Reset(IMemoable other);
    }
}
