/*
 * Provides helpers that run a delegate on the thread that owns a Windows Forms control, along with
 * delegate and event-argument types shared across the program. When InvokeRequired is true, each
 * helper marshals the call through Control.Invoke, which blocks until the control's thread runs
 * it. When the caller is already on that thread, the helper calls the delegate directly.
 */
using System;
using System.Windows.Forms;

namespace Jallatia
{
	public class Delegates
	{
		//Delegate Functions

		public static void InvokeDelegateTwoArgs<Targ1, Targ2>(
			Control invoker,
			Delegates.DelegateFunctionTwoArgs<Targ1, Targ2> d,
			Targ1 arg1, Targ2 arg2)
		{
			// Any exception from the invoke or from the delegate itself is discarded, so the
			// caller gets no sign of failure. The other two helpers behave the same way.
			try
			{
				if (invoker.InvokeRequired)
				{
					invoker.Invoke(d, new object[] { arg1, arg2 });
				}
				else
				{
					d.Invoke(arg1, arg2);
				}
			}
			catch
			{
			}
		}


		public static void InvokeDelegateOneArg<Targ1>(
			Control invoker,
			Delegates.DelegateFunctionOneArg<Targ1> d,
			Targ1 arg1)
		{
			try
			{
				if (invoker.InvokeRequired)
				{
					invoker.Invoke(d, new object[] { arg1 });
				}
				else
				{
					d.Invoke(arg1);
				}
			}
			catch
			{
			}
		}

		public static void InvokeDelegateNoArgs(
			Control invoker,
			Delegates.DelegateFunctionNoArgs d)
		{
			try
			{
				if (invoker.InvokeRequired)
				{
					invoker.Invoke(d, null);
				}
				else
				{
					d.Invoke();
				}
			}
			catch
			{
			}
		}



		//Delegate Types

		public delegate bool BooleanDelegateFunctionOneArg<Targ> (Targ arg);
		public delegate bool BooleanDelegateFunctionTwoArgs<Targ1, Targ2> (Targ1 arg1, Targ2 arg2);
		public delegate bool BooleanDelegateFunctionNoArgs ();

		public delegate void DelegateFunctionOneArg<Targ> (Targ arg);
		public delegate void DelegateFunctionTwoArgs<Targ1, Targ2> (Targ1 arg1, Targ2 arg2);
		public delegate void DelegateFunctionNoArgs();

		public delegate void CancelEventHandler(object sender, EventArgs e);
		public delegate void OkEventHandler(object sender, EventArgs e);

		public delegate void UserControlEventHandler(object sender, UserControlEventArgs e);

		/// <summary>
		/// Callers that leave out the argument pass false.
		/// </summary>
		public delegate string GetDataRowDelegateFunction(bool firstRow=false);


		//Event ARgs - Argument
		public class UserControlEventArgs : EventArgs
		{
			public bool Clicked;
			public decimal value1;
			public decimal value2;
		}

	}

}
