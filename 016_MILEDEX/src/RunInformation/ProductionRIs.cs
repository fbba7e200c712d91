using System;
using System.Collections.Generic;
using MILEDEX.ViewLibrary.Enumerations;

namespace MILEDEX.RunInformation
{
	/// <summary>
	/// The parts of the production test, in queue order, as they have been scheduled.
	/// </summary>
	public class ProductionTestScheduledRI : RunInfo
	{
		public class Test
		{
			public int QueueNumber;
			public string Name;
			public int BatchSize;
		}

		public List<Test> theParts = new List<Test>();

		public void AddTest(int queueNumber, string name, int batchSize)
		{
			Test t = new Test();
			t.QueueNumber = queueNumber;
			t.Name = name;
			t.BatchSize = batchSize;
			theParts.Add(t);
		}
	}

	/// <summary>
	/// The state of one part of the production test after an iteration.
	/// </summary>
	public class ProductionStatusRI : RunInfo
	{
		public enum SuccessState
		{
			notAvailable,
			failure,
			success
		}

		public int QueueNumber;
		public string Name;
		public int Iteration;
		public int BatchSize;
		public string Value;
		public SuccessState Success;
	}

	public class ProductionTestEndedRI : RunInfo
	{
		public bool Passed;
	}

	public class RepeatabilityValuesRI : RunInfo
	{
		public List<double> Values;
	}

	/// <summary>
	/// A module test has ended; ModuleTest is the name of its work package class.
	/// </summary>
	public class ModuleTestEndedRI : ProductionTestRI
	{
		public string ModuleTest;
		public bool Passed;
	}

	/// <summary>
	/// Vials must be changed before the next test; FirstRequest is set on the first notice.
	/// </summary>
	public class ChangeVialsRI : RunInfo
	{
		public int NoOfVials;
		public bool FirstRequest;

		public ChangeVialsRI(int noOfVials, bool firstRequest)
		{
			NoOfVials = noOfVials;
			FirstRequest = firstRequest;
		}
	}

	public class FillVialRI : RunInfo
	{
		public int VialReferenceNo;
	}

	/// <summary>
	/// Base class for the RI:s about a stepper motor position and its offset in micro steps.
	/// </summary>
	public class StepperMotorPositionRI : RunInfo
	{
		public StepperMotorPosition theMotorPosition;
		public int Offset;
	}

	/// <summary>
	/// An adjustment has ended with the measured offset.
	/// </summary>
	public class StepperMotorPositionAdjustedRI : StepperMotorPositionRI
	{
	}

	/// <summary>
	/// A stepper motor position has been set to NewValue.
	/// </summary>
	public class StepperMotorPositionChangedRI : StepperMotorPositionRI
	{
		public int NewValue;

		public StepperMotorPositionChangedRI(StepperMotorPosition motorPosition, int newValue)
		{
			theMotorPosition = motorPosition;
			NewValue = newValue;
		}
	}

	public class FindCenterVolumeRI : RunInfo
	{
		public uint CenterVolume_deci_uL;
		public bool OK;
	}

	public class FindOffsetRI : RunInfo
	{
		public uint Offset_count;
		public double Offset_voltage;
	}

	public class LedLevelRI : RunInfo
	{
		public uint Count;
		public double Voltage;
	}
}
