namespace Org.BouncyCastle.Math.Field
{
	/// <summary>
	/// Elements are reduced modulo MinimalPolynomial, whose degree equals the field's Degree.
	/// </summary>
	public interface IPolynomialExtensionField
		: IExtensionField
    {
        /// <summary>
        /// The minimal polynomial of the extension field.
        /// </summary>
        IPolynomial MinimalPolynomial { get; }
    }
}
