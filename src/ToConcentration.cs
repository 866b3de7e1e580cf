using System;
using System.Windows.Forms;


namespace Jallatia
{
    /// <summary>
    /// Provides concentration based output, by calculating the Beer-Lambert Law
    /// Use of setRMSWidth or SetRMSWidthMultiplier resets the array, clearing stored values due to the Vipersens firmware producing data of varying rms widths in the same rms array.
    /// </summary>

    public class ToConcentration
    {

        #region variables

        /// <summary>
        /// Counts frames up to the output moving-average width, so nothing is sent until the
        /// concentration buffer holds that many real values.
        /// </summary>
        private uint RestrictOutputCheck = 0;

        private uint RMS_Filter_Width_Multiplier = 1;
        private uint RMS_Filter_Width = 1;

        /// <summary>
        /// The signal and noise windows share this buffer; width times multiplier must stay at or
        /// below 10000 rows and above zero.
        /// </summary>
        private int[,] SignalFilterArray = new int[10000, 2];
        private double[] ConcOutputArray = new double[10000];


        // set rms rolling filters to only run every :RestrictGUIUpdate: frames. This can significantly reduce the frame rate if set to 0.
        private uint RestrictGUIUpdate = 10;

        #endregion

        //Instances of the delegate method, assigned in application
        public DataArrivedEvent inEvent;
        public DataArrivedEvent outEventFloat;
        public DataArrivedEvent outEventInt;
        public DataArrivedEvent outEventCSV;

        /// <summary>
        /// Create new processor and link its update method to the input event
        /// </summary>
        public ToConcentration()
        {

            // Data only arrives through inEvent, which the application raises with each frame.
            inEvent = new DataArrivedEvent(update);
        }

        /// <summary>
        /// Process data array for outer layers, removing the auto repeat feature of array and calculate the Beer-Lambert law.
        /// </summary>
        private void update(Array data, DateTime time)
        {

            //if rolling filter disabled -> reset rolling average counter to visualize changes in the system 
            if (BeerLambertCoffsPropsDefinition.Beer_RMSRollingFilter == false)
            {
                // With the rolling filter off the countdown is held at zero, so every output frame
                // reaches the float and int handlers.
                RestrictGUIUpdate = 0;
            }

            //remove FW repeat element
            int[,] DataArray_int = new int[data.GetLength(0), 1];
            // Cells are read as objects, so the incoming array must be object[,]; row 0 carries
            // the signal and row 1 the noise value.
            object[,] DataArray_CSV = (object[,])data.Clone();

            for (int counter = 0; counter < data.GetLength(0); counter++)
            {
                DataArray_int[counter, 0] = Convert.ToInt32(DataArray_CSV[counter, 0]);
            }


            //calculate rolling average
            float Signal = 0;
            float Sigma = 0;
            // Shifts the window down one slot while summing, then appends the newest pair at the
            // end, giving a plain moving average over width times multiplier frames.
            for (uint i = 0; i < (RMS_Filter_Width * RMS_Filter_Width_Multiplier - 1); i++)
            {
                SignalFilterArray[i, 0] = SignalFilterArray[i + 1, 0];
                SignalFilterArray[i, 1] = SignalFilterArray[i + 1, 1];
                Signal += SignalFilterArray[i, 0];
                Sigma += SignalFilterArray[i, 1];
            }

            SignalFilterArray[(RMS_Filter_Width * RMS_Filter_Width_Multiplier) - 1, 0] = DataArray_int[0, 0];
            SignalFilterArray[(RMS_Filter_Width * RMS_Filter_Width_Multiplier) - 1, 1] = DataArray_int[1, 0];
            Signal += SignalFilterArray[(RMS_Filter_Width * RMS_Filter_Width_Multiplier) - 1, 0];
            Sigma += SignalFilterArray[(RMS_Filter_Width * RMS_Filter_Width_Multiplier) - 1, 1];
            Signal /= (RMS_Filter_Width * RMS_Filter_Width_Multiplier);
            Sigma /= (RMS_Filter_Width * RMS_Filter_Width_Multiplier);


            //calculate the beer-lambert law using sigma and signals' rolling average --

            if (Signal != 0)
            {
                double Theta_fit;
                double Ls_fit;
                double ConcOutputAvg = 0;


                //change in power due to sample attenuating light
                //=  Change in Sigma  / Dark Current.
                //==0.1----------------------------------------------------------------------------------------------------------------
                Theta_fit = Sigma / Signal;
                // Normalising by BeerCoff_I0 expresses the ratio as fractional loss; a ratio equal
                // to I0 gives Ls_fit of 0.
                Ls_fit = 1 - (Theta_fit / BeerLambertCoffsPropsDefinition.BeerCoff_I0);
                //==0.1----------------------------------------------------------------------------------------------------------------

                //Rearrange tissue equation, derived from Change in theta equation
                double logArg = Math.Log((1 - Ls_fit / BeerLambertCoffsPropsDefinition.BeerCoff_a));
                // Math.Log returns NaN for a negative argument, and that NaN then passes into the
                // averaged output.
                double Absorption_Coff_Fit = logArg / -BeerLambertCoffsPropsDefinition.BeerCoff_b;
                double Concentration_Fit = Math.Pow(Absorption_Coff_Fit, (1 / BeerLambertCoffsPropsDefinition.BeerCoff_c));



                //reduce output to a moving average, additional variable satisfies visual interfaces restricted update (WPF jitter fix)
                ConcOutputAvg = 0;
                // A width of 0 would index -1 below, so the output width must be at least 1.
                if (BeerLambertCoffsPropsDefinition.Beer_OutputMovingAvg > 1)
                {
                    for (uint i = 0; i < BeerLambertCoffsPropsDefinition.Beer_OutputMovingAvg - 1; i++)
                    {
                        ConcOutputArray[i] = ConcOutputArray[i + 1];
                        ConcOutputAvg += ConcOutputArray[i];
                    }
                }
                ConcOutputArray[BeerLambertCoffsPropsDefinition.Beer_OutputMovingAvg - 1] = Concentration_Fit;
                ConcOutputAvg += ConcOutputArray[BeerLambertCoffsPropsDefinition.Beer_OutputMovingAvg - 1];
                double DispConcOutputAvg = ConcOutputAvg / BeerLambertCoffsPropsDefinition.Beer_OutputMovingAvg;

                //write stored concentration average to output array
                if (RestrictOutputCheck < BeerLambertCoffsPropsDefinition.Beer_OutputMovingAvg)
                {
                    RestrictOutputCheck++;
                }
                // Output is only produced once the buffer is full, after which the counter stays
                // at the width and every frame emits.
                if (RestrictOutputCheck == BeerLambertCoffsPropsDefinition.Beer_OutputMovingAvg)
                {
                    //float
                    double[,] ConcOutputFloat = new double[data.GetLength(0), 1];

                    // Writes the same average into the first four rows, so the incoming array must
                    // have at least four rows.
                    for (uint i = 0; i < 4; i++)
                    {
                        ConcOutputFloat[i, 0] = DispConcOutputAvg;
                        DataArray_CSV[i, 0] = DispConcOutputAvg;

                    }


                    // Clears every row after the first, so the CSV carries only the averaged
                    // concentration in row 0.
                    for (uint i = 1; i < data.GetLength(0); i++)
                    {
                        DataArray_CSV[i, 0] = null;
                    }



                    if (outEventCSV != null)
                    {
                        outEventCSV(DataArray_CSV, time);
                        //call attached methods
                    }






                    if (RestrictGUIUpdate == 0)
                    {
                        if (outEventFloat != null)
                        {
                            outEventFloat(ConcOutputFloat, time);
                            //call attached methods
                        }

                        //int
                        if (outEventInt != null)
                        {
                            Int16[,] ConcOutputInt = new Int16[data.GetLength(0), 1];

                            //restrict range to useful values only(greater than 0, less than 2^32). reduce range by 100 (2 decimal places).
                            for (int i = 0; i < ConcOutputFloat.GetLength(0); i++)
                            {
                                // Values at or below zero leave the short output at 0; larger ones
                                // are held at the top of the short range instead of wrapping.
                                if ((ConcOutputFloat[i, 0] * 100 < Math.Pow(2, 32)) && (ConcOutputFloat[i, 0] * 100 > 0))
                                {
                                    // 65536 / 10 is integer division giving 6553, so for example a
                                    // concentration of 5 maps to 32765 - 32600 = 165.
                                    ConcOutputInt[i, 0] = (Int16)Math.Min(Int16.MaxValue, Math.Round(ConcOutputFloat[i, 0] * (65536 / 10)) - 32600);
                                }
                            }
                            outEventInt(ConcOutputInt, time);
                            //call attached methods
                        }
                        RestrictGUIUpdate = 10;
                    }
                    if (BeerLambertCoffsPropsDefinition.Beer_RMSRollingFilter == true)
                    {
                        RestrictGUIUpdate--;
                    }


                }




            }


        }

        #region getter/setter handlers
        /// <summary>
        /// get and set the stored width used for calculating the rolling average filter
        /// </summary>
        public uint RMSFilterWidth
        {
            set
            {
                // Clearing the window avoids averaging readings taken at a different width into the
                // new one.
                for (uint i = 0; i < SignalFilterArray.GetLength(0); i++)
                {
                    SignalFilterArray[i, 0] = 0;
                    SignalFilterArray[i, 1] = 0;
                }
                BeerLambertCoffsPropsDefinition.Beer_RMSWindow = value;
                RMS_Filter_Width = BeerLambertCoffsPropsDefinition.Beer_RMSWindow;
            }
            get
            {
                return RMS_Filter_Width;
            }
        }


        /// <summary>
        /// get and set the stored output width used for calculating the moving average filter, after filtering is completed.
        /// </summary>
        public uint RMSFilterWidthMultiplier
        {
            set
            {
                for (uint i = 0; i < SignalFilterArray.GetLength(0); i++)
                {
                    SignalFilterArray[i, 0] = 0;
                    SignalFilterArray[i, 1] = 0;
                }
                RMS_Filter_Width_Multiplier = value;
            }
            get
            {
                return RMS_Filter_Width_Multiplier;
            }
        }

        /// <summary>
        /// get and set the stored output width used for calculating the moving average filter, after filtering is completed.
        /// </summary>
        public uint ConcOutputAvgWidth
        {
            set
            {
                //zero buffer
                for (int i = 0; i < ConcOutputArray.GetLength(0); i++)
                {
                    ConcOutputArray[i] = 0;

                }
                // Resetting the counter withholds output until the cleared buffer has refilled at the
                // new width.
                RestrictOutputCheck = 0;
                BeerLambertCoffsPropsDefinition.Beer_OutputMovingAvg = value;
            }
            get
            {
                return BeerLambertCoffsPropsDefinition.Beer_OutputMovingAvg;
            }
        }

        #endregion getter/setter
    }
}
