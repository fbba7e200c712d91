/*
 * Tracks queued tests and shows them as rows in a Windows Forms list view. AddTest registers an
 * entry with a queue number; UpdateTestStatus finds the entry with the same queue number, replaces
 * it with a new status object, and then rebuilds every row from the list.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace MILEDEX.ServiceGUI_Iscus
{
	internal class TestStatus 
	{
		internal string Name;
		internal int QueueNumber;
		internal int BatchSize;
		internal int Iteration;


		internal DateTime Time = DateTime.MinValue;
		internal string Value = "";
		internal string Result = "";

		/// <summary>
		/// Two statuses are equal when their queue numbers match; null or any other type gives
		/// false.
		/// </summary>
		public override bool Equals(object obj) 
		{
			return ((obj is TestStatus) && (obj as TestStatus).QueueNumber.Equals(this.QueueNumber));
		}

		internal ListViewItem GetListItem()
		{
			string strTime = Time.ToString();
			if (Time == DateTime.MinValue)
				strTime = "-";

			ListViewItem lvi;

			// The third column shows the iteration and batch size: Iteration 3 with BatchSize 10
			// gives "3(10)".
			lvi = new ListViewItem(new string[] {Name, strTime, String.Format("{0}({1})",Iteration,BatchSize),Value, Result }); 
			return lvi;
		}			
	}

	internal class ProductionTestTracker
	{
		ArrayList currentTestStatus = new ArrayList();
		ListView theListView;
		internal ProductionTestTracker(ListView aListView)
		{
			theListView = aListView;
		}

		/// <summary>
		/// This empties only the tracked list, and its rows stay in the view until UpdateListView
		/// runs again.
		/// </summary>
		internal void Clear()
		{
			currentTestStatus.Clear();
		}

		internal void AddTest(int queueNumber, string name, int batchSize)
		{
			TestStatus ts = new TestStatus();
			ts.QueueNumber = queueNumber;
			ts.Name = name;
			ts.BatchSize = batchSize;
			currentTestStatus.Add(ts);
		}

		internal void UpdateTestStatus(TestStatus newTestStatus)
		{
			// The scan runs from the end, so when queue numbers repeat the most recently added
			// entry is replaced. With no match, both the list and the view stay as they are.
			for(int i=currentTestStatus.Count-1; i>=0; i--)
			{
				TestStatus ts = currentTestStatus[i] as TestStatus;
				if (ts.Equals(newTestStatus))
				{
					currentTestStatus[i] = newTestStatus;
					UpdateListView();
					return;
				}
			}
		}

		internal void UpdateListView()
		{
			theListView.BeginUpdate();
			try
			{
				theListView.Items.Clear();
				foreach (TestStatus ts in currentTestStatus)
					theListView.Items.Add(ts.GetListItem());
			}
			finally
			{
				theListView.EndUpdate();
			}
		}
	}
}
