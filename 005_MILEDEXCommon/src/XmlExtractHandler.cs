/*
 * Declares a callback for received text with its sender endpoint and reference port.
 */
namespace MILEDEX.Common
{
	public delegate void OnDataDelegate (string s, System.Net.IPEndPoint remoteEP, int referencePort);
}
