namespace Org.BouncyCastle.Utilities.IO.Pem
{
    /// <summary>
    /// Holding class for a PemObject
    /// </summary>
    public interface PemObjectGenerator
    {
		/// <summary>
		/// Generate a PEM encoded object.
		/// </summary>
		/// <returns>A <c>PemObject</c> </returns>
		PemObject Generate();
    }
}
