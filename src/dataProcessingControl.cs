/*
 * Builds a capture pipeline that takes uint[,] sample frames, passes them to sample converters and
 * calculators, and sends each result stream to its own CSV writer. Which writers exist is set by
 * the static CSVPropertiesDefinition flags. The constructor does all the wiring: incoming frames
 * go through update, which clones them and raises outEvent; toMixed feeds the raw file, and
 * toShorts feeds the peak-to-peak, rolling RMS, per-period RMS and concentration chains. A 250 ms
 * timer polls the writers, and closeAllFiles closes any writer still capturing. Once the raw file
 * is closed, a saturation flag from toMixed can have it rewritten under a Saturation_Occurred_
 * prefix.
 */
using System;
using System.Timers;
using System.Runtime.ExceptionServices; 

using System.Windows.Forms;
using Jallatia;
using System.IO; 

namespace Jallatia
{
    public class dataProcessingControl
    {
        #region Variable Declarations

        /// <summary>
        /// Entry point for incoming frames; the constructor binds it to update.
        /// </summary>
        public DataArrivedEvent inEvent;
        /// <summary>
        /// Raised by update with a cloned frame. toShorts and toMixed are subscribed before the try
        /// block, so it has subscribers once construction returns.
        /// </summary>
        public DataArrivedEvent outEvent;

        /// <summary>
        /// Polls capture state every 250 ms. It is also the lock object that keeps closeAllFiles
        /// and FileWritingAutoFinished from closing and renaming the raw file at the same time.
        /// </summary>
        private System.Timers.Timer timeoutTimer = new System.Timers.Timer(250);

        private ConvertSamples_Arran toShorts;
        private ConvertSamplesToMixedTypeArray_Arran toMixed;
        private PeakToPeakCalc toPeaktoPeak;
        private RMSCalculator2 toRMS;
        private RMSPerPeriodCalculator toRMSPeriod;
        private ToConcentration ToConcCSV;
        private CSVFileWriter aCSVwriter;
        private CSVFileWriter aCSVwriterRMS;
        private CSVFileWriter aCSVwriterPP;
        private CSVFileWriter aCSVwriterRMSStab;
        private CSVFileWriter aCSVWriterConcentration;

        /// <summary>
        /// Overwritten from PeaktoPeakVars[2]. It is used as the divider for both converters and
        /// passed to PeakToPeakCalc.
        /// </summary>
        private short SampleRate = 1;
        private byte EmitterONTime;
        private byte EmitterOFFTime;
        private byte NumChannels;
        private string FileName;
        private int maxNoSamples;
        private char columnSeparator = ',';
        /// <summary>
        /// Decides how a non-zero maxNoSamples is read: as milliseconds when true, or as a sample
        /// count when false. When maxNoSamples is zero, the writers get no limit argument at all.
        /// </summary>
        private bool time;
		
		private byte[] _SensorConfig = new byte[7];
		
        /// <summary>
        /// Set by timeoutTimer_Tick on a pool thread; nothing in this class clears it.
        /// </summary>
        private bool _finishedCSVWriting;

        #endregion


        #region Property Declarations
        public byte[] SensorConfig
        {
            get
            {
                return _SensorConfig;
            }
            set
            {
                _SensorConfig = value;
            }
        }
		
		
        public bool finishedCSVWriting
        {
            get
            {
                return _finishedCSVWriting;
            }
        }
        #endregion

        /// <summary>
        /// Builds the sample processing chain and opens the selected CSV file writers.
        /// </summary>
        public dataProcessingControl(byte passedNumberChannels, string passedFilename, int PassedNoSamples, bool Timed, short[] PeaktoPeakVars)
            : base()
        {
            // The timer starts before any writer exists, so until one is created each tick finds
            // no writer and does nothing.
            initialiseTimer();
            // PeaktoPeakVars needs at least three entries: off time, on time and sample rate.
            // These conversions sit outside the try block, so a value outside 0..255 throws
            // OverflowException out of the constructor. A negative sample rate does the same at
            // the ToUInt16 calls below.
            EmitterOFFTime = Convert.ToByte(PeaktoPeakVars[0]);
            EmitterONTime = Convert.ToByte(PeaktoPeakVars[1]);
            SampleRate = PeaktoPeakVars[2];

            NumChannels = passedNumberChannels;
            FileName = passedFilename;
            maxNoSamples = PassedNoSamples;
            time = Timed;
                      

            inEvent = new DataArrivedEvent(this.update);

            //Convert Samples
            toShorts = new ConvertSamples_Arran();
            toShorts.setDivider = Convert.ToUInt16(SampleRate);
            // toShorts is subscribed unconditionally, so every derived chain below can hang off
            // its outEvent.
            this.outEvent += toShorts.inEvent;

            //Convert Samples To MixedTypeArray
            toMixed = new ConvertSamplesToMixedTypeArray_Arran();
            toMixed.setDivider = Convert.ToUInt16(SampleRate);
            // The raw file's header names each of the screen's channels, so none is blanked (the
            // board's scope routing does not describe the rows the screen is handed).
            toMixed.sensorConfig = new byte[] { 1, 1, 1, 1, 1, 1, 1 };
            this.outEvent += toMixed.inEvent;

            //CSVFileWriters
            if (aCSVwriter != null)
            {
                toMixed.outEvent -= aCSVwriter.update;
            }

            if (aCSVwriterRMS != null)
            {
                toRMS.outEvent -= aCSVwriterRMS.update;
            }

            if (aCSVwriterRMSStab != null)
            {
                toRMSPeriod.outEvent -= aCSVwriterRMSStab.update;
            }

            if (aCSVwriterPP != null)
            {
                toPeaktoPeak.outEvent -= aCSVwriterPP.update;
            }

            if (aCSVwriterPP != null)
            {
                toPeaktoPeak.ResetVars();
                toPeaktoPeak.NewValuesReady = false;
                toMixed.outEvent -= toPeaktoPeak.inEvent;
                toPeaktoPeak.outEvent -= aCSVwriterPP.update;
            }

            if (aCSVWriterConcentration != null)
            {
                ToConcCSV.outEventCSV -= aCSVWriterConcentration.update;
            }

            // The raw header is a status line, which cSVSaturationUpdate may later rewrite,
            // followed by the column row. Channel columns follow NumChannels: with NumChannels = 2
            // the row is Time,Elapsed Time(ms),ch0,ch1,Frame,Emitter, and any count above 4 still
            // stops at ch3.
            string G = "No Saturation Detected\n" + "Time" + columnSeparator + "Elapsed Time(ms)" + columnSeparator + "ch0" + columnSeparator + (NumChannels > 1 ? ("ch1" + columnSeparator) : "") + (NumChannels > 2 ? ("ch2" + columnSeparator) : "") + (NumChannels > 3 ? ("ch3" + columnSeparator) : "") + "Frame" + columnSeparator + "Emitter";
            string H = "Time" + columnSeparator + "Elapsed Time(ms)" + columnSeparator + "ch0" + columnSeparator + (NumChannels > 1 ? ("ch1" + columnSeparator) : "") + (NumChannels > 2 ? ("ch2" + columnSeparator) : "") + (NumChannels > 3 ? ("ch3" + columnSeparator) : "") + "Frame" + columnSeparator + "Emitter";
            string I = H;
            string J = H; 
            // The concentration file has a single value column after the two time columns.
            string K = "Time" + columnSeparator + "Elapsed Time(ms)" + columnSeparator + "Concentration %"; 

            //Open CSVFileWriter/s
            try
            {
                //Create CSVFileWriter
                if (maxNoSamples == 0)
                {
                    // With maxNoSamples zero, each selected writer is built from just a name and a
                    // header. Every file except the raw one takes a suffix from
                    // appendToCSVFileName, so run1.csv gives run1.rms.csv, run1.pp.csv and so on.
                    if (CSVPropertiesDefinition.RawDataWrite == true)
                    {
                        aCSVwriter = new CSVFileWriter(FileName, G);
                    }

                    if (CSVPropertiesDefinition.RMSRolling == true)
                    {
                        aCSVwriterRMS = new CSVFileWriter(appendToCSVFileName(FileName, ".rms"), H);
                    }

                    if (CSVPropertiesDefinition.PeakToPeak == true)
                    {
                        aCSVwriterPP = new CSVFileWriter(appendToCSVFileName(FileName, ".pp"), I);
                    }

                    if (CSVPropertiesDefinition.RMSPerPeriod == true)
                    {
                        aCSVwriterRMSStab = new CSVFileWriter(appendToCSVFileName(FileName, ".periodRMS"), J);
                    }

                    if(CSVPropertiesDefinition.ConcentrationCalc == true)
                    {
                      aCSVWriterConcentration = new CSVFileWriter(appendToCSVFileName(FileName, ".Concentration"), K); 
                    }
                    
                }
                else
                {
                    // Timed capture: the limit reaches the writers as a TimeSpan, so maxNoSamples
                    // = 5000 means 5 seconds.
                    if (time)
                    {
                        if (CSVPropertiesDefinition.RawDataWrite == true)
                        {
                            aCSVwriter = new CSVFileWriter(FileName, G, TimeSpan.FromMilliseconds(maxNoSamples));
                        }
                        //Create CSVFileWriter
                        if (CSVPropertiesDefinition.RMSRolling == true)
                        {
                            aCSVwriterRMS = new CSVFileWriter(appendToCSVFileName(FileName, ".rms"), H, TimeSpan.FromMilliseconds(maxNoSamples));
                        }

                        if (CSVPropertiesDefinition.PeakToPeak == true)
                        {
                            aCSVwriterPP = new CSVFileWriter(appendToCSVFileName(FileName, ".pp"), I, TimeSpan.FromMilliseconds(maxNoSamples));
                        }

                        if (CSVPropertiesDefinition.RMSPerPeriod == true)
                        {
                            aCSVwriterRMSStab = new CSVFileWriter(appendToCSVFileName(FileName, ".periodRMS"), J, TimeSpan.FromMilliseconds(maxNoSamples));
                        }

                        if (CSVPropertiesDefinition.ConcentrationCalc == true)
                        {
                            aCSVWriterConcentration = new CSVFileWriter(appendToCSVFileName(FileName, ".Concentration"), K, TimeSpan.FromMilliseconds(maxNoSamples));
                        }
                    }
                    else
                    {
                        // Count-limited capture: the writers get maxNoSamples as an int.
                        if (CSVPropertiesDefinition.RawDataWrite == true)
                        {
                            aCSVwriter = new CSVFileWriter(FileName, G, maxNoSamples);
                        }
                        //Create CSVFileWriter
                        if (CSVPropertiesDefinition.RMSRolling == true)
                        {
                            aCSVwriterRMS = new CSVFileWriter(appendToCSVFileName(FileName, ".rms"), H, maxNoSamples);
                        }

                        if (CSVPropertiesDefinition.PeakToPeak == true)
                        {
                            aCSVwriterPP = new CSVFileWriter(appendToCSVFileName(FileName, ".pp"), I, maxNoSamples);
                        }

                        if (CSVPropertiesDefinition.RMSPerPeriod == true)
                        {
                            aCSVwriterRMSStab = new CSVFileWriter(appendToCSVFileName(FileName, ".periodRMS"), J, maxNoSamples);
                        }

                        if (CSVPropertiesDefinition.ConcentrationCalc == true)
                        {
                            aCSVWriterConcentration = new CSVFileWriter(appendToCSVFileName(FileName, ".Concentration"), K, maxNoSamples);
                        }
                    }

                }


                // Each writer is configured only under the same flag that created it, so a writer
                // left null is never touched here. The first argument to SetToUseNumChannels is 7
                // for the raw file, 4 for derived files and 1 for concentration.
                if (CSVPropertiesDefinition.RawDataWrite == true)
                {
                    aCSVwriter.setSeperator(columnSeparator);
                    aCSVwriter.SetToUseNumChannels(7, NumChannels);
                }

                if (CSVPropertiesDefinition.RMSRolling == true)
                {
                    aCSVwriterRMS.setSeperator(columnSeparator);
                    aCSVwriterRMS.SetToUseNumChannels(4, NumChannels);
                }

                if (CSVPropertiesDefinition.PeakToPeak == true)
                {
                    aCSVwriterPP.setSeperator(columnSeparator);
                    aCSVwriterPP.SetToUseNumChannels(4, NumChannels);
                }

                if (CSVPropertiesDefinition.RMSPerPeriod == true)
                {
                    aCSVwriterRMSStab.setSeperator(columnSeparator);
                    aCSVwriterRMSStab.SetToUseNumChannels(4, NumChannels);
                }

                if (CSVPropertiesDefinition.ConcentrationCalc == true)
                {
                    aCSVWriterConcentration.setSeperator(columnSeparator);
                    // Concentration output is set to one channel whatever NumChannels is.
                    aCSVWriterConcentration.SetToUseNumChannels(1, 1);
                }

                if (CSVPropertiesDefinition.RawDataWrite == true)
                {
                    // Raw rows come from the mixed-type converter, not from toShorts.
                    toMixed.outEvent += aCSVwriter.update;
                }
                
                if (CSVPropertiesDefinition.PeakToPeak == true)
                {
                    //Convert Samples
                    if (toShorts == null)
                    {
                        toShorts = new ConvertSamples_Arran();
                        toShorts.inEvent += this.outEvent;
                    }
                    //Calc PeakToPeak
                    toPeaktoPeak = new PeakToPeakCalc(Convert.ToUInt16(EmitterONTime + EmitterOFFTime), SampleRate, Convert.ToInt16(NumChannels));
                    toShorts.outEvent += toPeaktoPeak.inEvent;
                    toPeaktoPeak.outEvent += aCSVwriterPP.update;
                }

                //RMS
                if (CSVPropertiesDefinition.RMSRolling == true)
                {
                    toRMS = new RMSCalculator2();
                    // Both RMS calculators are set to 2 channels regardless of NumChannels.
                    toRMS.SetNumChannels(2);
                    toShorts.outEvent += toRMS.inEvent;
                    toRMS.outEvent += aCSVwriterRMS.update;
                }

                //RMS
                 if (CSVPropertiesDefinition.RMSPerPeriod == true)
                    {
                        toRMSPeriod = new RMSPerPeriodCalculator();
                        toRMSPeriod.SetNumChannels(2);
                        toShorts.outEvent += toRMSPeriod.inEvent;
                        toRMSPeriod.outEvent += aCSVwriterRMSStab.update;
                    }

                 if (CSVPropertiesDefinition.ConcentrationCalc == true)
                 {
                     if (toShorts == null)
                     {
                         toShorts = new ConvertSamples_Arran();
                         outEvent += toShorts.inEvent;
                     }


                     // Concentration reuses a calculator built above when one exists: per-emit
                     // data reads the per-period RMS, otherwise the rolling RMS, so a single
                     // calculator feeds both its own file and ToConcentration. A missing
                     // calculator is created here and attached to toShorts with no CSV writer of
                     // its own.
                     if (toRMSPeriod == null && CSVPropertiesDefinition.ConcentrationDataPerEmit == true)
                     {
                         toRMSPeriod = new RMSPerPeriodCalculator();
                         toRMSPeriod.SetNumChannels(2);
                         toShorts.outEvent += toRMSPeriod.inEvent;
                     }

                     else if (toRMS == null && CSVPropertiesDefinition.ConcentrationDataPerEmit == false)
                     {
                         toRMS = new RMSCalculator2();
                         toRMS.SetNumChannels(2);
                         toShorts.outEvent += toRMS.inEvent;
                     }

                     ToConcCSV = new ToConcentration();
                     // The width the user applied on the gas screen (1 until one is applied).
                     ToConcCSV.RMSFilterWidth = Math.Max(1u, BeerLambertCoffsPropsDefinition.Beer_RMSWindow);

                     if (CSVPropertiesDefinition.ConcentrationDataPerEmit == true)
                     {
                         toRMSPeriod.outEvent += ToConcCSV.inEvent;
                         ToConcCSV.RMSFilterWidthMultiplier = 1;
                     }

                     else
                     {
                         toRMS.outEvent += ToConcCSV.inEvent; 
                         //Decimates to 10 Samples per sec for RMS data
                         ToConcCSV.RMSFilterWidthMultiplier = 100;
                     }
                     ToConcCSV.outEventCSV += aCSVWriterConcentration.update;
                }
            }
            catch (Exception exc)
            {
                // Any failure while opening or wiring, including a file name under four
                // characters, is shown to the user and swallowed. The object is still built, with
                // only the writers and links made before the throw.
                MessageBox.Show("Error: " + exc.ToString());
            }
        }

        /// <summary>
        /// Inserts the suffix before the last four characters, which for a three-letter extension
        /// lands just before the dot: run1.csv with .rms gives run1.rms.csv. A name shorter than
        /// four characters throws, and a four-character name gets the suffix at the front.
        /// </summary>
        private string appendToCSVFileName(string fileName, string append)
        {
            string newFileName = fileName;
            if (fileName.Length < 4)
            {
                throw new Exception("filename to short");
            }

            newFileName = newFileName.Insert((newFileName.Length - 4), append);

            return newFileName;
        }

        /// <summary>
        /// Closes every writer that is still capturing, for a stop before the limit is reached. The
        /// lock governs only the single statement after it, which is the raw writer's close and
        /// rename.
        /// </summary>
        public void closeAllFiles()
        {
            // The timer's auto-finish runs on a pool thread: one rename at a time.
            lock (timeoutTimer)
            if ((aCSVwriter != null) && (aCSVwriter.isCapturing))
            {
                aCSVwriter.close();
                // The saturation rename runs only after the raw file has been closed.
                cSVSaturationUpdate(FileName, toMixed.saturationFlagPermanent); //Saturation check on close
            }

            if ((aCSVwriterRMS != null) && (aCSVwriterRMS.isCapturing))
            {
                aCSVwriterRMS.close();
            }

            if ((aCSVwriterPP != null) && (aCSVwriterPP.isCapturing))
            {
                aCSVwriterPP.close();
            }

            if ((aCSVwriterRMSStab != null) && (aCSVwriterRMSStab.isCapturing))
            {
                aCSVwriterRMSStab.close();
            }

            if ((aCSVWriterConcentration != null) && (aCSVWriterConcentration.isCapturing))
            {
                aCSVWriterConcentration.close(); 
            }
        }

        /// <summary>
        /// Runs on whatever thread raises inEvent. The clone is cast to uint[,], so any other array
        /// type throws InvalidCastException, and every outEvent subscriber receives that same copy
        /// rather than the caller's array.
        /// </summary>
        private void update(Array data, DateTime time)
        {
            uint[,] ArrayData = (uint[,])data.Clone();
            outEvent(ArrayData, time);
        }

        /// <summary>
        /// Acts only when OkToUpdate is true and the file exists. It copies the file into the same
        /// folder under a Saturation_Occurred_ prefix, changing the status line, then deletes the
        /// original.
        /// </summary>
        private void cSVSaturationUpdate(string FinishedCSV, bool OkToUpdate)
        {
            // LastIndexOf returns -1 when the path has no backslash, making Start 0. For
            // logs\run1.csv, Start is 5 and the new name is logs\Saturation_Occurred_run1.csv.
            int Start = FinishedCSV.LastIndexOf(@"\", StringComparison.OrdinalIgnoreCase) + 1; //Start of the string we want to replace


            if (OkToUpdate == true)
            {
                string line;
                string NewCSVFile = FinishedCSV.Substring(0, Start) + "Saturation_Occurred_" + FinishedCSV.Substring(Start);

                if (File.Exists(FinishedCSV))
                {
                    // File.Create makes the target file, or empties an existing one, and the
                    // handle is closed at once so the file can be reopened for writing.
                    File.Create(NewCSVFile).Close();

                    FileStream fs = new FileStream(FinishedCSV, FileMode.Open, FileAccess.Read);
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        FileStream gs = new FileStream(NewCSVFile, FileMode.Open, FileAccess.Write);
                        using (StreamWriter str = new StreamWriter(gs))
                        {
                            line = sr.ReadLine();
                            // Only the first line is searched for the status text, which is where
                            // the raw header built in the constructor puts it.
                            str.WriteLine(line.Replace("No Saturation Detected", "Saturation Detected - File has been renamed to 'Saturation_Occurred' + Filename"));

                            while (line != null)
                            {
                                line = sr.ReadLine();
                                str.WriteLine(line);
                            }
                                                        
                              
                        }
                        gs.Close();
                    }

                    fs.Close();
                   
                    // The original is deleted only after both streams are closed.
                    File.Delete(FinishedCSV); 

                }


            }
        }

        private void initialiseTimer()
        {
            // With the default AutoReset, the timer fires every 250 ms on a pool thread; nothing
            // in this class stops it.
            timeoutTimer.Elapsed += new ElapsedEventHandler(timeoutTimer_Tick);
            timeoutTimer.Enabled = true;
        }

        /// <summary>
        /// Watches only the first writer that exists, checking the raw writer first. Once that
        /// writer stops capturing, the capture is marked finished and the finished writers are
        /// closed.
        /// </summary>
        private void timeoutTimer_Tick(object source, ElapsedEventArgs e)
        {
            // The writers share one limit: without a raw file the first derived one tells.
            CSVFileWriter first = aCSVwriter ?? aCSVwriterRMS ?? aCSVwriterPP ?? aCSVwriterRMSStab ?? aCSVWriterConcentration;
            if ((first != null) && (first.isCapturing == false))
            {
                _finishedCSVWriting = true;
                FileWritingAutoFinished();
            }
        }

        /// <summary>
        /// Closes the writers that have stopped capturing, the opposite of closeAllFiles, which
        /// closes those still capturing. As there, the lock covers only the raw writer's close and
        /// rename.
        /// </summary>
        private void FileWritingAutoFinished()
        {
            lock (timeoutTimer)
            if ((aCSVwriter != null) && (aCSVwriter.isCapturing == false))
            {
                aCSVwriter.close();
                cSVSaturationUpdate(FileName, toMixed.saturationFlagPermanent); //Saturation check on close
            }

            if ((aCSVwriterRMS != null) && (aCSVwriterRMS.isCapturing == false))
            {
                aCSVwriterRMS.close();
            }

            if ((aCSVwriterPP != null) && (aCSVwriterPP.isCapturing == false))
            {
                aCSVwriterPP.close();
            }

            if ((aCSVwriterRMSStab != null) && (aCSVwriterRMSStab.isCapturing == false))
            {
                aCSVwriterRMSStab.close();
            }

            if ((aCSVWriterConcentration != null) && (aCSVWriterConcentration.isCapturing == false))
            {
                aCSVWriterConcentration.close(); 
            }

        }

    }
    
}
