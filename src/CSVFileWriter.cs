/*
 * Appends each frame that arrives through the update delegate to a CSV file, one text line per
 * frame. The constructor opens the file in append mode. The file stays open until close is called
 * by the owner, or until close runs by itself after a set number of lines or a set span of time.
 * On the first frame a header row is written, either the caller's titles or names built from the
 * shape of that frame, and that frame's time becomes the zero for the elapsed-time column. Every
 * frame then gives a line with the optional time columns followed by its elements, each with a
 * separator after it.
 */
using System;
using System.IO;

namespace Jallatia
{
    public class CSVFileWriter
    {
        /// <summary>
        /// When true, updaterFunction writes only the first UsedChannels of the first TotalChannels
        /// elements of each frame. This flag is set through SetToUseNumChannels.
        /// </summary>
        bool UseNumChannels = false;
        int TotalChannels = 0;
        int UsedChannels = 0;

        char csvSplit = ',';

        /// <summary>
        /// TimeSpan.MinValue means no time limit. Any other value closes the file once a frame
        /// arrives more than this span after the first frame.
        /// </summary>
        TimeSpan endTime = TimeSpan.MinValue;
        /// <summary>
        /// A value of -1 means no line limit. A positive count goes down by one for each line
        /// written, and the file closes when it reaches zero.
        /// </summary>
        int noUpdatesBeforeClose = -1;
        bool _writeTimeColoum;
        bool _writeTimeofDayColoum;
        string _coloumTitles;

        /// <summary>
        /// Returns true if the file is being written to..
        /// </summary>
        public bool isCapturing { get { return isCaptuing; } }

        /// <summary>
        /// Set to true or false depending on if you wish to write the approximate timing
        //  of each frame to the CSV file.
        /// </summary>
        public bool writeTimeColoum { get { return _writeTimeColoum; } set { _writeTimeColoum = value; } }


        /// <summary>
        /// Set to true or false depending on if you wish to write the Time of day
        /// of each frame to the CSV file.
        /// </summary>
        public bool writeTimeofDayColoum { get { return _writeTimeofDayColoum; } set { _writeTimeofDayColoum = value; } }

        /// <summary>
        /// Example: with Channels 8 and ChannelsToUse 5, each frame writes elements 0 to 4, skips 5
        /// to 7, and writes every element from 8 on.
        /// </summary>
        public void SetToUseNumChannels(int Channels, int ChannelsToUse)
        {
            UseNumChannels = true;
            TotalChannels = Channels;
            UsedChannels = ChannelsToUse;
        }
        /// <summary>
        /// A data source calls this delegate with each frame. Every constructor binds it to
        /// updaterFunction.
        /// </summary>
        public DataArrivedEvent update;

        public void setSeperator(char localSplit)
        {
            csvSplit = localSplit;
        }

        /// <summary>
        /// The titles string is written as the header line exactly as given, so it must already
        /// contain the separators wanted.
        /// </summary>
        public CSVFileWriter(string fileName, string coloumTitles):this(fileName)
        {
            _coloumTitles = coloumTitles;
        }
        public CSVFileWriter(string fileName, string coloumTitles, int noUpdates):this(fileName, noUpdates)
        {
            _coloumTitles = coloumTitles;
        }
        public CSVFileWriter(string fileName, string coloumTitles, TimeSpan noUpdates):this(fileName, noUpdates)
        {
            _coloumTitles = coloumTitles;
        }



        System.IO.StreamWriter outFile;

        DateTime startTime;
        bool isFirstUpdate;

        bool isCaptuing = false;

        //Constructor Types

        public CSVFileWriter(string fileName)
        {
            // The true argument opens the file in append mode, so an existing file keeps its
            // contents and the first frame adds a new header line below them.
            outFile = new StreamWriter(fileName, true);
            update = new DataArrivedEvent(updaterFunction);
            isCaptuing = true;
            isFirstUpdate = true;
            writeTimeColoum = true;
            writeTimeofDayColoum = true;
        }

        public CSVFileWriter(string fileName, int noUpdates)
        {
            noUpdatesBeforeClose = noUpdates;

            outFile = new StreamWriter(fileName, true);
            update = new DataArrivedEvent(updaterFunction);
            isCaptuing = true;
            isFirstUpdate = true;
            writeTimeColoum = true;
            writeTimeofDayColoum = true;
        }

        public CSVFileWriter(string fileName, TimeSpan noUpdates)
        {
            endTime = noUpdates;

            outFile = new StreamWriter(fileName, true);
            update = new DataArrivedEvent(updaterFunction);
            isCaptuing = true;
            isFirstUpdate = true;
            writeTimeColoum = true;
            writeTimeofDayColoum = true;
        }

        /// <summary>
        /// Setting the countdown back to -1 stops the per-line check from closing the file again.
        /// Once isCaptuing is false, later frames write nothing.
        /// </summary>
        public void close()
        {
            isCaptuing = false;
            outFile.Close();
            outFile.Dispose();
            noUpdatesBeforeClose = -1;
        }

        void updaterFunction(System.Array data, DateTime time)
        {
            if (isFirstUpdate == true)
            {
                isFirstUpdate = false;

                //Title's not added yet so do that here...
                if (_coloumTitles == null)
                {
                    string titles = "";
                    if (writeTimeofDayColoum == true)
                    {
                        titles += "Time of Day" + csvSplit;
                    }
                    if (writeTimeColoum == true)
                    {
                        titles += "Approximate Time (ms)" + csvSplit;
                    }

                    // A rank 2 frame gets one title per element, row by row, which matches the
                    // order in which foreach visits the elements below.
                    if (data.Rank == 2)
                    {
                        for (int i = 0; i < data.GetLength(0); i++)
                        {
                            for (int j = 0; j < data.GetLength(1); j++)
                            {
                                // With fewer than 27 rows, each row is named by a letter: row
                                // index 0 gives A, so row 1 column 0 is titled Pixel B0. Larger
                                // frames use row numbers counted from 1 instead.
                                if (data.GetLength(0) < 27)
                                {
                                    titles += String.Format("Pixel {0}{1}" + csvSplit, (Char)(65 + i), j);
                                }
                                else
                                {
                                    titles += String.Format("Pixel {0}" + csvSplit, (i+1));
                                }
                            }
                        }
                    }
                    else if (data.Rank == 1)
                    {
                        // Rank 1 titles are numbered from 0, unlike the numbering from 1 used for
                        // large rank 2 frames.
                        for (int i = 0; i < data.GetLength(0); i++)
                        {
                            titles += String.Format("Pixel {0}" + csvSplit, i);
                        }
                    }
                    outFile.WriteLine(titles);
                }
                else
                {
                    outFile.WriteLine(_coloumTitles);
                }
                // The first frame's time is the zero for the Approximate Time column, so that
                // frame shows 0.
                startTime = time;
            }
            if (this.isCaptuing == true)
            {
                string line = "";
                if (writeTimeofDayColoum == true)
                {
                    line += String.Format("{0}" + csvSplit, time.TimeOfDay);
                }
                if (writeTimeColoum == true)
                {
                    // DateTime ticks are 100 ns, so dividing by 10000 gives milliseconds. A frame
                    // 2.5 s after the first gives 25,000,000 / 10000 = 2500.
                    line += String.Format("{0}" + csvSplit, (time.Ticks - startTime.Ticks) / 10000);
                }

                // These local copies are counted down within one frame, so the fields keep their
                // values for the next frame.
                int totalChannels = TotalChannels;
                int channelsUsed = UsedChannels;
                // A multi-dimensional array is visited in row-major order.
                foreach (object element in data)
                {
                    if (UseNumChannels == true)
                    {
                        if (totalChannels-- > 0)
                        {
                            if (channelsUsed-- <= 0)
                            {
                                continue;
                            }
                        }
                    }
                    // A null element adds nothing to the line, not even a separator.
                    if (element != null)
                    {
                        line += element.ToString() + csvSplit;
                    }
                }

                outFile.WriteLine(line);
                // Flushing after each line puts every frame into the file at once instead of
                // waiting for the buffer to fill.
                outFile.Flush();
                // Example: a limit of 3 counts down to 2, 1 and then 0 over three lines, and the
                // file closes after the third line is written.
                if (noUpdatesBeforeClose > 0)
                {
                    noUpdatesBeforeClose--;
                }
                if (noUpdatesBeforeClose == 0)
                {
                    this.close();
                }
                // The line that crosses the time limit is still written before the file is closed.
                if (endTime != TimeSpan.MinValue)
                {
                    if ((time - startTime) > endTime)
                    {
                        this.close();
                    }
                }
            }
        }
    }
}
