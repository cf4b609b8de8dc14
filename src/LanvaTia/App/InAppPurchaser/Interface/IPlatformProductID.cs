/*
 * Wraps a product identifier behind one read-only string property, getId.
 */
namespace LanvaTia.App.InAppPurchaser.Interface
{
    public interface IPlatformProductID
    {
        string getId
        {
            get;
        }
    }
}
