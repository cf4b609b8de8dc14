namespace Org.BouncyCastle.Math.Field
{
	/// <summary>
	/// For x^5 + x^2 + 1, Degree is 5 and the exponents present are 0, 2, 5.
	/// </summary>
	public interface IPolynomial
	{
		/// <summary>
		/// Polynomial degree.
		/// </summary>
		int Degree{ get; }

		/// <summary>
		/// An array with the exponents that correspond to non-zero coefficients.
		/// </summary>
		int[] GetExponentsPresent();
	}
}
