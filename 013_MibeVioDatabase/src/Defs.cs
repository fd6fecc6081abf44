/*
 * Declares a decoding contract that takes a key and an encrypted value, plus callback signatures
 * for text messages and removed references.
 */
namespace MibeVio.Database
{
	public interface XrtDsIniCryptEngine
	{
		string Decode(string key, string ecnryptedValue);
	}

	public delegate void	MessageHandler(string message);

	public delegate void 	ReferenceRemovedHandler(BLEItemReference refer);
}
