using System.Threading;
using MILEDEX.Commands;
using MILEDEX.Common;
using MILEDEX.TcpTunnel;
using Xunit;

namespace Common.Tests
{
	public class CommandTests
	{
		//________________________________________________________________________________
		/// <summary>
		/// A command read back from its XML has the fields it was written with: enums by name,
		/// arrays element by element.
		/// </summary>
		[Fact]
		public void SerializeThenDeSerializeGivesBackTheFields()
		{
			UpdateStepperMotorPositionCommand update = new UpdateStepperMotorPositionCommand();
			update.MotorPositionToChange = UpdateStepperMotorPositionCommand.MotorPosition.vialLockPosition;
			update.NewValue = 1234;
			update.errorcode = 0;
			int itemId;
			UpdateStepperMotorPositionCommand updateBack = (UpdateStepperMotorPositionCommand)CommandFactory.DeSerialize(CommandFactory.Serialize(update, 7), out itemId);
			Assert.Equal(7, itemId);
			Assert.Equal(UpdateStepperMotorPositionCommand.MotorPosition.vialLockPosition, updateBack.MotorPositionToChange);
			Assert.Equal(1234u, updateBack.NewValue);
			Assert.True(updateBack.success);

			GetMeasurementCommand measure = new GetMeasurementCommand();
			measure.NoOfReadings = 3;
			measure.Values = new uint[] { 1500000, 2, 3000000 };
			measure.Times = new uint[] { 10, 20, 30 };
			measure.theMeasurementSource = MeasurementSource.voltage_24;
			GetMeasurementCommand measureBack = (GetMeasurementCommand)CommandFactory.DeSerialize(CommandFactory.Serialize(measure, 8), out itemId);
			Assert.Equal(measure.Values, measureBack.Values);
			Assert.Equal(measure.Times, measureBack.Times);
			Assert.Equal(MeasurementSource.voltage_24, measureBack.theMeasurementSource);
		}

		//________________________________________________________________________________
		/// <summary>
		/// The tunnel's sender reaches a listener on its own port number on this machine: a
		/// command sent to the tunnel's own address arrives back at the tunnel.
		/// </summary>
		[Fact]
		public void TunnelDeliversACommandToItsOwnListener()
		{
			CommandTunnel tunnel = new CommandTunnel(MILEDEXListener.LocalAddresses()[0]);
			try
			{
				ManualResetEvent received = new ManualResetEvent(false);
				Command receivedCommand = null;
				tunnel.OnCommand = delegate(Command aCommand, int itemId) { receivedCommand = aCommand; received.Set(); };
				GetMotorPositionCommand command = new GetMotorPositionCommand();
				command.motor = Motors.VialHolderMotor;
				tunnel.SendCommand(command, 1);
				Assert.True(received.WaitOne(30000));
				Assert.Equal(Motors.VialHolderMotor, ((GetMotorPositionCommand)receivedCommand).motor);
			}
			finally
			{
				tunnel.Close();
			}
		}
	}
}
