/*
 * Callback signature taking a Command and an integer item id.
 */
using MILEDEX.Commands;

namespace MILEDEX.TcpTunnel
{
	public delegate void OnCommandDelegate(Command aCommand, int itemId);
}
