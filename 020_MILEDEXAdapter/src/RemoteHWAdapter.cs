/*
 * Runs commands on remote hardware through a CommandTunnel and blocks until each reply arrives.
 * RunCommand registers a waiting item under a new id, sends the command tagged with that id, then
 * polls until the tunnel's callback has stored a reply under the same id. The reply is then copied
 * into the caller's command. The list of waiting items is shared by callers and the callback, so
 * it is only touched under its lock.
 */
using System;
using System.Collections;
using MILEDEX.Commands;
using MILEDEX.TcpTunnel;

namespace MILEDEX.Adapter

{
	public class RemoteHWAdapter : MILEDEX.AdapterLibrary.IHardwareAdapter
	{
		private CommandTunnel theTunnel;
		private int lastUsedId;
		class CommandItem
		{
			public int ItemId;
			public Command theReturnedCommand;
		}
		private ArrayList commandItems = new ArrayList();
		public RemoteHWAdapter(string remoteHost)
		{
			theTunnel = new CommandTunnel(remoteHost);
			theTunnel.OnCommand = new OnCommandDelegate(theTunnel_OnCommand);
		}
		~RemoteHWAdapter()
		{
			theTunnel.Close();
		}

		private void theTunnel_OnCommand(Command aCommand, int itemID)
		{
			lock (commandItems)
			{
				foreach (CommandItem item in commandItems)
				{
					if (item.ItemId == itemID)
					{
						item.theReturnedCommand = aCommand;
						return;
					}
				}
			}
			// Reached when no waiting item has the reply's id, for example one already removed.
			throw new ApplicationException("Command item not found");
		}

		private Command GetReturnedCommand(int itemID)
		{
			lock (commandItems)
			{
				for (int i = 0; i < commandItems.Count; i++)
				{
					CommandItem item = commandItems[i] as CommandItem;
					// Yields null while no reply has arrived, leaving the item in place for the
					// next poll.
					if (item.ItemId == itemID)
					{
						// clean the item out of the queue
						if (item.theReturnedCommand != null)
							commandItems.RemoveAt(i);
						return item.theReturnedCommand;
					}
				}
			}
			return null;
		}

		private int CreateWaitingCommand()
		{
			CommandItem item = new CommandItem();
			lock (commandItems)
			{
				// Ids count up from 0 for each adapter instance.
				item.ItemId = lastUsedId++;
				commandItems.Add(item);
			}
			return item.ItemId;
		}

		public double DoubleFromDetector(uint counts)
		{
			return new IscusAdapter.CoreAdapter().DoubleFromDetector(counts);
		}

		public void RunCommand(Command aCommand)
		{
			// assign a unique ID to the command
			int itemCommandID = CreateWaitingCommand();
			lock (theTunnel)
			{
				theTunnel.SendCommand(aCommand, itemCommandID);
			}
			Command returnedCommand;
			do
			{
				// Polls every 100 ms, and the loop ends only when a reply for this id has been
				// stored.
				System.Threading.Thread.Sleep(100);
				returnedCommand = GetReturnedCommand(itemCommandID);
			} while (returnedCommand == null);

			aCommand.Assign(returnedCommand);
		}
	}
}
