/*
 * A fixed-capacity ring buffer of uint values that overwrites its oldest entry once full. The add
 * method writes at currentPos and moves it forward, getValue reads backwards from the newest
 * entry, and the statistics methods read the stored slots directly. Members that read or change
 * currentPos or isFull take the instance lock while doing so.
 */
using System;
using System.Collections.Generic;

namespace Jallatia
{
	//Uint Version
	//alongside a direct conversion of the List into a Circular buffer
	//current functionality does not support negative numbers - hence the families
	public class CyclicBufferUInt
	{
		private uint[] data = new uint[100];
		/// <summary>
		/// The next slot to write. The newest value sits at currentPos - 1.
		/// </summary>
		private int currentPos = 0;
		/// <summary>
		/// Set once currentPos wraps around, after which every slot holds data.
		/// </summary>
		private bool isFull = false;

		//Constructor types

		public CyclicBufferUInt(uint[] someData)
		{
			// The capacity equals the input length, so the buffer ends up full, with the values in
			// the same order.
			this.data = new uint[someData.Length];
			foreach (uint value in someData)
			{
				try
				{
					add(value);
				}
				catch (Exception)
				{
					add(0);
				}

			}
		}

		public CyclicBufferUInt(int size)
		{
			this.data = new uint[size];
		}

		//Functions

		public void add(uint value)
		{
			lock (this)
			{
				data[currentPos] = value;

				currentPos++;

				if (currentPos >= data.Length)
				{
					currentPos = 0;
					isFull = true;
				}
			}
		}

		/// <summary>
		/// Adds as many copies as the capacity, so every slot holds value afterwards.
		/// </summary>
		public void fillBuffer(uint value)
		{
			for (int i = 0; i < data.Length; i++)
			{
				add(value);
			}
		}

		public int getDataLength()
		{
			lock (this)
			{
				if (isFull == true)
				{
					return data.Length;
				}

				return currentPos;
			}
		}

		/// <summary>
		/// Index 0 is the newest value. Example: with capacity 4 after adding a, b, c, d, e, data
		/// is e, b, c, d and currentPos is 1. Index 0 gives e, and index 1 wraps from -1 to 3 and
		/// gives d.
		/// </summary>
		public uint getValue(int index)
		{
			lock (this)
			{
				//spans 0 ... currentPos
				//currentPos = NO Value (current place)
				//currentPos - 1 = top value
				if ((index + 1) > this.getDataLength())
				{
					throw (new Exception("Index Out Of Bounds, Cyclic Buffer"));
				}
				int pos = currentPos - (index + 1);
				if (pos < 0)
				{
					pos = pos + data.Length;
				}
				return data[pos];
			}
		}


		public void setBufferLength(int length)
		{
			if (data.Length != length)
			{
				lock (this)
				{
					uint[] newData = new uint[length];

					//This is the ORIGINAL way of calculating how many points to save
					//and save them into the data buffer...
					int m = getDataLength();
					// When the new length is less than or equal to the stored count, only the
					// newest length - 1 values are kept, which leaves the buffer one short of
					// full.
					if (m >= length)
					{
						m = length - 1;
					}
					for (int i = 0; i < m; i++)
					{
						// Values are written oldest first from slot 0, so the new buffer needs no
						// wrap.
						newData[(m - (1 + i))] = getValue(i);
					}
					isFull = false;
					currentPos = m;
					data = newData;
				}
			}
		}

		public int getBufferSize()
		{
			return data.Length;
		}

		public void clear()
		{
			lock (this)
			{
				currentPos = 0;
				isFull = false;
			}
		}

		/// <summary>
		/// Reading slots 0 to length - 1 covers exactly the stored values, both before the first
		/// wrap and once the buffer is full. The long total avoids uint overflow, and the result is
		/// truncated.
		/// </summary>
		public uint getMean()
		{
			lock (this)
			{
				int length = getDataLength();
				long total = 0;
				for (int i = 0; i < length; i++)
				{
					total += data[i];
				}
				return (uint)((total) / (length));
			}
		}

		public double getRMS()
		{
			lock (this)
			{
				int length = getDataLength();
				int mean = (int)getMean();
				long output = 0;
				for (int i = 0; i < length; i++)
				{
					// A uint minus an int is computed as long, so negative differences square
					// correctly.
					output += ((data[i] - mean) * (data[i] - mean));
				}

				return (Math.Sqrt((double)(output) / (length)));
			}
		}

		public double getMaxMagnitude()
		{
			lock (this)
			{
				int length = getDataLength();
				long max = 0;
				if (length > 0)
				{
					max = data[0];
				}
				if (length > 1)
				{
					for (int i = 1; i < length; i++)
					{
						if ((data[i]) > max)
						{
							max = data[i];
						}
					}
				}
				return max;
			}
		}
	}

}
