/*
 * Holds the result of a byte read: the success and file-exists flags go to the ReadResponse base,
 * and the bytes are kept here.
 */
namespace LanvaTia.App.Sys.IO
{
	public class ReadBytesResponse : ReadResponse
	{
		public byte[] bytes { get; private set; }

		public ReadBytesResponse(bool succ,bool fExists,byte[] bts):base(succ, fExists, "")
		{
			this.bytes = bts;
		}

		public override string ToString ()
		{
			return base.ToString () + string.Format("\nbytes:\n{0}",bytes != null ? bytes.ToString() : "null");
		}
	}
}
