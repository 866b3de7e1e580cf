using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;

namespace Jallatia
{
	/// <summary>
	/// This defines the interface of an input to MPA5. The use of an abstract Detector
	/// class allows for a clean way of incorporate different detector systems for input to MPA5.
	/// To create a detector, implement the following methods:
	///   - void initDetector()
	///   - void closeDetector()
	///   - void processFrame()
	///   - int noXPixels()
	///   - int noYPixels()
	///
	/// The frames are returned to the calling application asynchronously, processing done inside
	/// the thread created by the detector. This could be done by various mechanisms like using
	/// events or file mapping etc. The actual implementation is part of the detector.
	/// </summary>
	public abstract class Detector
	{

		private static ArrayList currentDetectors = new ArrayList();

		/// <summary>
		/// This method should be overridden by the actual detector implementation.
		/// This should contain the main acquisition loop for the detector, which is running
		/// in a thread of its own.
		/// </summary>
		protected abstract void processFrame ();

		/// <summary>
		/// Gets the number of x pixels. This must be implemented by the detector.
		/// </summary>
		/// <returns>
		/// Number chips in x direction * number x pixels/chip
		/// </returns>
		public abstract int noXPixels ();

		/// <summary>
		/// Gets the number of y pixels. This must be implemented by the detector.
		/// </summary>
		/// <returns>
		/// Number chips in y direction * number y pixels/chip
		/// </returns>
		public abstract int noYPixels ();

		/// <summary>
		/// Number of processors running. Unimportant
		/// </summary>
		private int numberProcessors;

		/// <summary>
		/// Pointer to event to be called when a new frame is acquired.
		/// This is available to any derived class simply by
		///
		///	newFrameEvent_out();
		///
		/// in the processFrame() routine to notify any clients of a new frame is available.
		/// </summary>
		protected DataArrivedEvent newFrameEvent_out;

		/// <summary>
		/// Thread for capturing data from the detector
		/// </summary>
		private Thread dataReadThread;

		/// <summary>
		/// Boolean flagging if the current detector is already initialised
		/// </summary>
		private volatile bool DetectorInitialised = false;

		/// <summary>
		/// Boolean flagging the connectivity to the detector system. When isConnected becomes false
		/// the acquisition loop of the thread terminates.
		/// </summary>
		protected volatile bool isConnected = false;


		/// <summary>
		/// Description taken from XML file.
		/// </summary>
		public string descriptionString;

		/// <summary>
		/// A properties dialog form for the detector which is shown by showProperties().
		/// </summary>
		public System.Windows.Forms.Form propertiesForm = null;

		/// <summary>
		/// Default constructor - adds all detectors to an ArrayList structure
		/// </summary>
		public Detector ()
		{
			lock ( currentDetectors )
			{
				currentDetectors.Add ( this );
			}
		}

		/// <summary>
		/// Destructor - removes detector from ArrayList structure
		/// </summary>
		~Detector ()
		{
			lock ( currentDetectors )
			{
				currentDetectors.Remove ( this );
			}
		}

		public void addDelegate( DataArrivedEvent newEvent )
		{
			// The handler list changes only between frames. When the thread is not alive, pause
			// and resume return at once.
			pause ();
			newFrameEvent_out += newEvent;
			resume ();
		}

		public DataArrivedEvent cloneDelegateList()
		{
			pause ();
			DataArrivedEvent newHandler = null;
			// Delegates are immutable, so this snapshot is not affected by later adds or removes.
			newHandler += newFrameEvent_out;
			resume ();
			return newHandler;

		}

		public bool removeDelegate( DataArrivedEvent oldEvent )
		{
			pause ();
			bool ok = true;
			try
			{
				// Removing a handler that is not in the list leaves it unchanged, so false comes
				// only from an exception.
				newFrameEvent_out -= oldEvent;
			}
			catch(Exception)
			{
				ok = false;
			}

			resume();
			return ok;

		}

		/// <summary>
		/// Shows the properties form of the detector as a dialog, if there is one.
		/// </summary>
		public virtual void showProperties()
		{
			if ( propertiesForm != null ) propertiesForm.ShowDialog ();
		}


		private bool isPausing = false;
		private bool hasPaused = false;

		/// <summary>
		/// Pauses acquisition.
		/// </summary>
		public void pause()
		{
			// Only the acquisition thread sets hasPaused, so a pause or resume called from inside
			// processFrame would spin forever; such calls are skipped.
			if ( Thread.CurrentThread != dataReadThread )
				lock ( this )
				{
					if ( !isAlive() ) return;

					// The caller spins until runThread finishes the current processFrame call and
					// sets hasPaused, or the acquisition ends, so on return no frame is in progress.
					// Holding the lock keeps concurrent pause, resume and stopCapture calls from
					// interleaving.
					this.isPausing = true;
					while ( !this.hasPaused && isAlive() ) Thread.Sleep ( 1 );
				}
		}

		/// <summary>
		/// Resumes acquisition.
		/// </summary>
		public void resume()
		{
			if ( Thread.CurrentThread != this.dataReadThread )
				lock ( this )
				{
					if ( !isAlive() ) return;

					// Waits until the loop clears hasPaused, so a following pause needs a fresh
					// handshake.
					isPausing = false;
					while ( this.hasPaused ) Thread.Sleep ( 1 );
				}
		}


		/// <summary>
		/// Stop acquisition thread by setting the flag isConnected to false, waiting for main data
		/// reading thread to terminate.
		/// </summary>
		public void stopCapture()
		{
			lock ( this )
			{
				isConnected = false;
				if ( dataReadThread != null )
				{
					int i = 0;
					while ( dataReadThread.IsAlive )
					{
						Thread.Sleep ( 5 );
						// After about 100 sleeps of 5 ms (roughly half a second) the thread is
						// aborted. The loop keeps checking until IsAlive is false.
						if ( ++i > 100 ) dataReadThread.Abort ();
					}
				}
			}
			DetectorInitialised = false;
		}


		/// <summary>
		/// Starts acquisition thread
		/// </summary>
		public void startCapture()
		{
			// Stopping first leaves at most one acquisition thread per detector. It also clears
			// DetectorInitialised, so waitUntilDetectorStarted waits for the new thread.
			stopCapture ();
			isConnected = true;
			dataReadThread = new Thread ( new ThreadStart ( runThread ) );
			dataReadThread.IsBackground = true;
			dataReadThread.Priority = ThreadPriority.AboveNormal;
			// MessageBox.Show in runThread needs a thread that can host Windows Forms UI, so the
			// acquisition thread is set to STA.
			dataReadThread.SetApartmentState ( ApartmentState.STA );
			dataReadThread.Start ();
		}

		/// <summary>
		/// Wait until detector is fully initialized
		/// </summary>
		/// <returns>true if the detector is connected after initialisation.</returns>
		public bool waitUntilDetectorStarted()
		{
			while ( !DetectorInitialised )
			{
				// This pumps window messages, so a caller on the UI thread keeps the UI responsive
				// while waiting.
				Application.DoEvents ();
				Thread.Sleep ( 10 );
			}

			return isConnected;
		}

		/// <summary>
		/// Return if detector is running.
		/// </summary>
		/// <returns>true if the main data reading thread of the inheriting class is still running.</returns>
		public bool isAlive()
		{
			if ( dataReadThread == null ) return false;
			else if ( !isConnected ) return false;
			else return dataReadThread.IsAlive;
		}

		/// <summary>
		/// Template for acquisition thread initialization. This should be overridden by the detector system.
		/// The code will be executed on startup of the thread.
		/// </summary>
		protected virtual void initDetector()
		{
		}

		/// <summary>
		/// Template for acquisition thread 'close down'. This should be overridden by the detector system.
		/// The code will be executed when the calling program stops this generic thread object.
		/// </summary>
		protected virtual void closeDetector()
		{
		}

		/// <summary>
		/// Main loop of the thread used by this detector
		/// </summary>
		private void runThread()
		{
			initDetector ();
			// This flag is set even when initDetector left isConnected false, so
			// waitUntilDetectorStarted returns false rather than hanging.
			DetectorInitialised = true;

			while ( isConnected )
			{
				try
				{
					processFrame (); // Call the 'virtual function' in the derived class.
				}
				catch( Exception ex )
				{
					// Any exception from processFrame ends acquisition, but closeDetector still
					// runs below.
					isConnected = false;
					MessageBox.Show ( ex.ToString () );
				}

				if ( isPausing )
				{
					hasPaused = true;
					while ( isPausing && isConnected ) Thread.Sleep ( 1 );
					hasPaused = false;
				}
			}

			try
			{
				closeDetector ();
			}
			catch( Exception )
			{}
		}

		/// <summary>
		/// Returns the current detector, i.e. the detector from which the requesting function is invoked.
		/// This checks that the thread instances equal each other.
		/// </summary>
		/// <returns>A detector referenced from ArrayList structure of currentDetectors or null if the requesting function is not invoked from the thread handling the detector.</returns>
		public static Detector getCurrentDetector ()
		{
			lock ( currentDetectors )
			{
				foreach ( Detector d in currentDetectors )
				{
					// A match happens only when this is called on some detector's acquisition
					// thread, for example from processFrame. Otherwise the result is null.
					if ( Thread.CurrentThread == d.dataReadThread )
						return d;
				}
			}

			return null;
		}




	}
}
