using System;
using System.Collections.Generic;

namespace Jallatia
{
    //Double Version
    //functionality doesn't feed back a reflection of the data written to it
	//but it frees up the size restraints and maintains speed of the List buffers previously
	public class CyclicBufferDouble
	{
		private double[] data = new double[100];
		private int currentPos = 0;
		private bool isFull = false;

		//Constructor types

		public CyclicBufferDouble(double[] someData)
		{
			// The buffer is sized to the input, so after the loop it is full and the write
			// position has wrapped to zero.
			this.data = new double[someData.Length];
			foreach (double value in someData)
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

		public CyclicBufferDouble(int size)
		{
			this.data = new double[size];
		}

		//Functions

		public void add(double value)
		{
			// Locking on the instance also serializes it against any outside code that locks the
			// same object.
			lock (this)
			{
				data[currentPos] = value;

				currentPos++;

				// After the first wrap, the data length stays at capacity and new values overwrite
				// the oldest ones.
				if (currentPos >= data.Length)
				{
					currentPos = 0;
					isFull = true;
				}
			}
		}

		public void fillBuffer(double value)
		{
			// One value per slot of the buffer's capacity, so afterwards it is full of value.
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

		public double getValue(int index)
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
				// Index 0 is the newest value; for example with capacity 5, currentPos 1 and index
				// 2, pos is -2 plus 5, giving 3.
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
					double[] newData = new double[length];

					//This is the ORIGINAL way of calculating how many points to save
					//and save them into the data buffer...
					int m = getDataLength();
					if (m >= length)
					{
						// At most length minus one values are kept, so a shrunk buffer is never
						// reported as full right after resizing.
						m = length - 1;
					}
					for (int i = 0; i < m; i++)
					{
						// Values are copied oldest first, so the newest ends just below the new
						// write position.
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
				// Clear only resets counters; old values stay in the array and getBuffer still
				// returns them.
				currentPos = 0;
				isFull = false;
			}
		}

		public double[] getBuffer()
		{
			return data;
		}

		public double getMean()
		{
			lock (this)
			{
				int length = getDataLength();
				double total = 0;
				// Reads slots from zero up to the data length regardless of order, which covers
				// exactly the stored values. An empty buffer divides zero by zero and returns NaN.
				for (int i = 0; i < length; i++)
				{
					total += data[i];
				}
				return ((total) / (length));
			}
		}

		public double getRMS()
		{
			lock (this)
			{
				int length = getDataLength();
				double mean = getMean();
				double output = 0;
				for (int i = 0; i < length; i++)
				{
					// This is the standard deviation about the mean, not the root of the mean
					// square.
					output += ((data[i] - mean) * (data[i] - mean));
				}

				return (Math.Sqrt((output) / (length)));
			}
		}

		public double getMaxMagnitude()
		{
			lock (this)
			{
				int length = getDataLength();
				double max = 0;
				if (length > 0)
				{
					max = Math.Abs(data[0]);
				}
				if (length > 1)
				{
					for (int i = 1; i < length; i++)
					{
						if (Math.Abs(data[i]) > max)
						{
							max = Math.Abs(data[i]);
						}
					}
				}
				return max;
			}
		}
	}

}
