using System.Linq;

namespace Jallatia
{
    /// <summary>
    /// Process-wide board settings: BoardNumber selects the board, and most getters return
    /// per-board values, falling back to a default for boards without their own case.
    /// </summary>
    public sealed class SensorConfiguration
    {
        /// <summary>
        /// The byte values are passed to detector.AddBoards as the board identifier in
        /// configureBoard.
        /// </summary>
        public enum BoardType : byte
        {
            FlameDetection = 0x40,
            GasCOSensing = 0x70,
            MotionSinglePixel = 0x78,
            Motion2x2 = 0x79,
            GestureShortRange = 0x7A,
            GestureMisc = 0x7B,
            GestureMidRange = 0x7C,
            SensorEvalTool = 0x77,
            None = 0xFF
        };

        /// <summary>
        /// Gets the singleton instance of this class.
        /// </summary>
        public static SensorConfiguration Instance
        {
            get
            {
                // The lock makes sure only one instance is ever created, even with several threads
                // calling at once.
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new SensorConfiguration();
                    }
                    return instance;
                }
            }
        }

        // Static members.
        private static SensorConfiguration instance = null;
        private static readonly object padlock = new object();

        /// <summary>
        /// Constructor.
        /// </summary>
        private SensorConfiguration()
        {
        }

        /// <summary>
        /// Must be assigned through Detector before ConfigureBoard or ConfigureSensors, which call
        /// it without a null check.
        /// </summary>
        PYDK_Asic_Arran_v01 detector = null;
        /// <summary>
        /// Member containing instance of the DLL ASIC class.
        /// </summary>
        public PYDK_Asic_Arran_v01 Detector
        {
            set { detector = value; }
        }

        /// <summary>
        /// Gets the working directory property, which is the actual current directory.
        /// </summary>
        public string WorkingDirectory
        {
            get { return System.IO.Directory.GetCurrentDirectory(); }
        }

        /// <summary>
        /// Gets the about box app name property.
        /// </summary>
        public string AboutBoxAppName
        {
            get
            {
                // Returns an empty string for None or any value not listed.
                switch (boardNumber)
                {
                    case BoardType.SensorEvalTool: return Jallatia.Branding.Instance.AboutProductSensorEvaluationTool;
                    case BoardType.FlameDetection: return Jallatia.Branding.Instance.AboutProductFlameDetection;
                    case BoardType.GasCOSensing: return Jallatia.Branding.Instance.AboutProductGasDetection;
                    case BoardType.MotionSinglePixel:
                    case BoardType.Motion2x2:
                    case BoardType.GestureShortRange:
                    case BoardType.GestureMisc:
                    case BoardType.GestureMidRange: return Jallatia.Branding.Instance.AboutProductGestureMotion;
                }
                return "";
            }
        }

        BoardType boardNumber = BoardType.None;
        /// <summary>
        /// Sets the board to use. Only needed before using ConfigureSensors.
        /// </summary>
        public BoardType BoardNumber
        {
            set { boardNumber = value; }
        }

        const string versionGes = "1.00";
        const string versionPrs = "1.00";

        public ushort PresenceThresholdMax
        {
            // 1000 for the motion boards, 20 for every other board including None.
            get
            {
                switch (boardNumber)
                {
                    case BoardType.FlameDetection:
                    case BoardType.GasCOSensing:
                        break;
                    case BoardType.MotionSinglePixel:
                    case BoardType.Motion2x2: return 1000;
                    case BoardType.GestureShortRange:
                    case BoardType.GestureMisc:
                    case BoardType.GestureMidRange: break;
                }
                return 20;
            }
        }


        /// <summary>
        /// Set by the Configure* methods to the wake channel register: channel + 1 for most
        /// boards, fixed at 2 for the short-range gesture board.
        /// </summary>
        byte wakeupChannel;
        public byte WakeupChannel
        {
            get { return wakeupChannel; }
            set { wakeupChannel = value; }
        }

        public byte InitialMode
        {
            get
            {
                switch (boardNumber)
                {
                    case BoardType.FlameDetection:
                    case BoardType.GasCOSensing:
                        // The sampling index doesn't matter, since those modes don't store samples.
                        break;

                    case BoardType.MotionSinglePixel: return 1;

                    case BoardType.Motion2x2:
                    case BoardType.GestureShortRange:
                    case BoardType.GestureMidRange:
                        // The sampling index doesn't matter, since theose modes don't use mode recording.
                        break;

                    case BoardType.GestureMisc:
                        // Gesture Recognition within modes isn't used because DownloadSettings
                        // doesn't decode Gesture mode from the standard reg_WUP.
                        break;
                }
                return 0;   // sampling index doesn't matter.
            }
        }

        /// <summary>
        /// Get the default wakeup channel for the current display mode.
        /// Note: This does not set the wakeup channel. that's done by ConfigureSensors.
        /// </summary>
        /// <returns></returns>
        public byte DefaultWakeupChannel(byte[] wakeUpRegisters)
        {
            // Returns a default based on the board type only; wakeUpRegisters is not read.
            switch (boardNumber)
            {
                case BoardType.FlameDetection:
                case BoardType.GasCOSensing:
                    break;

                case BoardType.MotionSinglePixel:
                    return 1;

                case BoardType.Motion2x2:
                case BoardType.GestureShortRange:
                case BoardType.GestureMidRange:
                    return 2;

                case BoardType.GestureMisc:
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Gets the gesture label text.
        /// </summary>
        public string GestureLabelText
        {
            get
            {
                switch (boardNumber)
                {
                    case BoardType.FlameDetection:
                    case BoardType.GasCOSensing:
                        break;

                    case BoardType.MotionSinglePixel:
                    case BoardType.Motion2x2: return "Direction Algorithm v" + versionGes;

                    case BoardType.GestureShortRange:
                    case BoardType.GestureMidRange: return "Gesture Algorithm v" + versionGes;

                    case BoardType.GestureMisc:
                        break;
                }
                return "";
            }
        }

        /// <summary>
        /// Gets the gesture mode label text.
        /// </summary>
        public string GestureModeLabelText
        {
            get
            {
                switch (boardNumber)
                {
                    case BoardType.FlameDetection:
                    case BoardType.GasCOSensing:
                        break;

                    case BoardType.MotionSinglePixel: return "";
                    case BoardType.Motion2x2: return "Motion Direction";

                    case BoardType.GestureShortRange:
                    case BoardType.GestureMidRange: return "Gesture Recognition";

                    case BoardType.GestureMisc:
                        break;
                }
                return "";
            }
        }

        public string PresenceModeLabelText
        {
            get { return "Presence Recognition"; }
        }

        public bool SelectGestureVisible
        {
            get
            {
                switch (boardNumber)
                {
                    case BoardType.FlameDetection:
                    case BoardType.GasCOSensing:
                        break;

                    case BoardType.MotionSinglePixel:
                        return false;

                    case BoardType.Motion2x2:
                    case BoardType.GestureShortRange:
                    case BoardType.GestureMisc:
                    case BoardType.GestureMidRange:
                        break;
                }
                return true;
            }
        }

        /// <summary>
        /// Gets the presence threshold of the current Sensor board.
        /// </summary>
        public ushort PresenceThreshold
        {
            get
            {
                // 20 only for the single-pixel board, 3 for everything else.
                switch (boardNumber)
                {
                    case BoardType.FlameDetection:
                    case BoardType.GasCOSensing:
                        break;

                    case BoardType.MotionSinglePixel:
                        return 20;

                    case BoardType.Motion2x2:
                    case BoardType.GestureShortRange:
                    case BoardType.GestureMisc:
                    case BoardType.GestureMidRange:
                        break;
                }
                return 3;
            }
        }

        /// <summary>
        /// Gets true if the single pixel (or single counter) board is selected.
        /// </summary>
        public bool IsSinglePixel
        {
            get { return boardNumber == BoardType.MotionSinglePixel; }
        }

        /// <summary>
        /// Gets the presence label text.
        /// </summary>
        public string PresenceLabelText
        {
            get
            {
                switch (boardNumber)
                {
                    case BoardType.FlameDetection:
                    case BoardType.GasCOSensing:
                        break;

                    case BoardType.MotionSinglePixel:
                    case BoardType.Motion2x2:
                    case BoardType.GestureShortRange:
                    case BoardType.GestureMidRange: return "Presence Algorithm v" + versionPrs;
                    case BoardType.GestureMisc:
                        break;
                }
                return "";
            }
        }

        /// <summary>
        /// Registers the timing bytes of one board type with the detector; flame and gas boards add
        /// nothing.
        /// </summary>
        private void configureBoard(BoardType board)
        {
            byte[] b_RTD = null;

            bool isBoardParamEntered = false;
            switch (board)
            {
                case BoardType.FlameDetection:
                case BoardType.GasCOSensing:
                    break;

                // Falls through into the GestureMisc case, so the single-pixel board shares its
                // timing bytes.
                case BoardType.MotionSinglePixel:
                    // There is controversy about whether the same Ts and threshold values
                    // are needed for single pixel mode.
                case BoardType.GestureMisc:
                    {
                        // Ts is 2 * T_Sample
                        //              Ts            Tp      Ta
                        b_RTD = new byte[] { 3, 2, 4, 5, 0, 0, 0 };
                        isBoardParamEntered = true;
                    }
                    break;

                case BoardType.Motion2x2:
                    {
                        // Ts is T_Sample, which can be either 3 or 4! Not mentioned on the app note.
                        //              Ts    Tp    Ta
                        b_RTD = new byte[] { 2, 3, 4, 5, 0, 0, 0 };
                        isBoardParamEntered = true;
                    }
                    break;

                case BoardType.GestureShortRange:
                    {
                        //              TSample Tp Ta   This matches XLS version 3.0. Red series is 3, 2, 4, 5.
                        b_RTD = new byte[] { 2, 3, 4, 5, 0, 0, 0 };
                        isBoardParamEntered = true;
                    }
                    break;

                case BoardType.GestureMidRange:
                    {
                        // in newer excel it's 2, 3, 4, 5.
                        //              Ts    Tp    Ta
                        b_RTD = new byte[] { 2, 3, 4, 5, 0, 0, 0 };
                        isBoardParamEntered = true;
                    }
                    break;
            }
            if (isBoardParamEntered)
            {
                // Each call takes one slot of the array sized in ConfigureBoard.
                detector.AddBoards((byte)board, 1, 4, b_RTD);
            }
        }

        /// <summary>
        /// This must be run BEFORE ConfigureSensors. It Configures the Algorithm Mode Properties
        /// for all the boards we can support. It isn't allowed to run it twice.
        /// </summary>
        public void ConfigureBoard()
        {
            detector.SetBoardArraySize(5);
            configureBoard(BoardType.GestureMisc);
            configureBoard(BoardType.GestureMidRange);
            configureBoard(BoardType.GestureShortRange);
            configureBoard(BoardType.Motion2x2);
            configureBoard(BoardType.MotionSinglePixel);
        }

        #region ASIC-specific configuration functions
        /// <summary>
        /// Shared buffer that every Configure* method overwrites and then assigns to
        /// detector.reg_WUP; byte 4 holds the wake sample count and byte 5 the wake channel.
        /// </summary>
        byte[] WakeUpRegisters = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x01 };


        /// <summary>
        /// Configures sensor according to the current board selection.
        /// </summary>
        public void ConfigureSensors(decimal wakeSamples, decimal wakeChannel)
        {
            // Flame, gas, GestureMisc and None leave the detector unchanged.
            switch (boardNumber)
            {

                case BoardType.FlameDetection:
                    // This doesn't support the ASIC eval board. It was for the physical ASIC Board.
                    break;

                case BoardType.GasCOSensing:
                    // This doesn't support the ASIC eval board. It was for the physical ASIC Board.
                    break;

                case BoardType.MotionSinglePixel:
                    ConfigureMotionSinglePixel(wakeSamples, wakeChannel);
                    break;

                case BoardType.Motion2x2:
                    ConfigureMotionDirection(wakeSamples, wakeChannel);
                    break;

                case BoardType.GestureShortRange:
                    ConfigureGestureShortRange(wakeSamples, wakeChannel);
                    break;

                case BoardType.GestureMidRange:
                    ConfigureGestureMidRange(wakeSamples, wakeChannel);
                    break;

                case BoardType.GestureMisc:
                    break;
            }
        }

        /// <summary>
        /// Configures sensor according to the current board selection.
        /// </summary>
        public void ConfigureSensors()
        {
            // Zero samples and channel 0, so for most boards the wake channel byte is written as
            // 1.
            ConfigureSensors(0, 0);
        }

        private void ConfigureGestureMidRange(decimal wakeSamples, decimal wakeChannel)
        {
            for (byte i = 0; i < 4; i++)
            {
                detector.setGain(i, 8);
                detector.SetLPFIndex(2, i); 
                detector.SetHPFIndex(4, i);
                detector.SetTransIndex(3, i);
                // Does not depend on i, so the same call is made once per channel.
                detector.SetSamplingPeriod(3);
            }
            WakeUpRegisters[0] = 0xFF;
            WakeUpRegisters[1] = 0x88;
            WakeUpRegisters[2] = 0x78;
            WakeUpRegisters[3] = 0x00;
            // The decimal is cast to a byte, so the caller must keep the value within 0 to 255.
            WakeUpRegisters[4] = (byte)wakeSamples;
            // The channel argument is zero-based but the register is one-based; for example 0
            // becomes 1.
            WakeUpRegisters[5] = (byte)(wakeChannel + 1);

            WakeupChannel = (byte)(wakeChannel + 1);
            // The registers are stored before DownloadSettings so that the download includes them.
            detector.reg_WUP = WakeUpRegisters;
            detector.DownloadSettings(true, true);
            detector.SetUseDarkPixels(false);
        }

        private void ConfigureGestureShortRange(decimal wakeSamples, decimal wakeChannel)
        {
            for (byte i = 0; i < 4; i++)
            {
                detector.setGain(i, 8);
                detector.SetLPFIndex(2, i);
                detector.SetHPFIndex(4, i);
                detector.SetTransIndex(3, i);
                detector.SetSamplingPeriod(3);
            }

            WakeUpRegisters[0] = 0xFF;
            WakeUpRegisters[1] = 0x85;
            WakeUpRegisters[2] = 0x7B;
            WakeUpRegisters[3] = 0x00;
            WakeUpRegisters[4] = (byte)wakeSamples;
            // The short-range board writes a fixed value of 2 here and ignores wakeChannel.
            WakeUpRegisters[5] = 0x02;

            WakeupChannel = 2;
            detector.reg_WUP = WakeUpRegisters;
            detector.DownloadSettings(true, true);
            detector.SetUseDarkPixels(false);
        }

        /// <summary>  
        /// Should be able to deal with 1x1 and 4x4 boards.
        /// </summary>
        private void ConfigureMotionSinglePixel(decimal wakeSamples, decimal wakeChannel)
        {
            for (byte i = 0; i < 4; i++)
            {
                detector.setGain(i, 8);
                detector.SetLPFIndex(2, i);
                detector.SetHPFIndex(4, i);
                detector.SetTransIndex(3, i);
                detector.SetSamplingPeriod(3);
            }

            WakeUpRegisters[0] = 0xFF;
            WakeUpRegisters[1] = 0xA8; // 8 enables sampling
            WakeUpRegisters[2] = 0x58;
            WakeUpRegisters[3] = 0x00;
            WakeUpRegisters[4] = (byte)wakeSamples;
            WakeUpRegisters[5] = (byte)(wakeChannel + 1);

            WakeupChannel = (byte)(wakeChannel + 1);
            detector.reg_WUP = WakeUpRegisters;
            detector.DownloadSettings(true, true);
            detector.SetUseDarkPixels(false);
        }

        /// <summary>  
        /// Should be able to deal with 1x1 and 4x4 boards.
        /// </summary>
        private void ConfigureMotionDirection(decimal wakeSamples, decimal wakeChannel)
        {
            // In newer excel it says gain 64!
            for (byte i = 0; i < 4; i++)
            {
                // configureRegsSPBS
                detector.setGain(i, 64);
                // This board uses different filter indexes, a gain of 64 and a sampling period of
                // 10, where the other boards use 8 and 3.
                detector.SetLPFIndex(3, i);
                detector.SetHPFIndex(1, i);
                detector.SetTransIndex(0, i);
                detector.SetSamplingPeriod(10);
            }

            WakeUpRegisters[0] = 0xFF;
            WakeUpRegisters[1] = 0xA8; // 8=enable sampling
            WakeUpRegisters[2] = 0x58;
            WakeUpRegisters[3] = 0x00;
            WakeUpRegisters[4] = (byte)wakeSamples;
            WakeUpRegisters[5] = (byte)(wakeChannel + 1);

            WakeupChannel = (byte)(wakeChannel + 1);
            detector.reg_WUP = WakeUpRegisters;
            detector.DownloadSettings(true, true);
            detector.SetUseDarkPixels(false);
        }
        #endregion

        /// <summary>
        /// Gets the Select Gesture label text. Backslash r backslash n puts it in a vertical arrangement if enough
        /// vertical width is allocated to the label in Visual Studio.
        /// In Visual Studio, allocate 220 pixels (Top, Bottom) and Center x center y, or 30 Left 247 Top.
        /// </summary>
        public string SelectGestureText
        {
            get
            {
                switch (boardNumber)
                {
                    case BoardType.FlameDetection:
                    case BoardType.GasCOSensing:
                    case BoardType.MotionSinglePixel:
                        break;

                    // The CR LF pairs stack the letters one above another on the label.
                    case BoardType.Motion2x2: return "D\r\nI\r\nR\r\nE\r\nC\r\nT\r\nI\r\nO\r\nN";

                    case BoardType.GestureShortRange:
                    case BoardType.GestureMidRange: return "G\r\nE\r\nS\r\nT\r\nU\r\nR\r\nE";

                    case BoardType.GestureMisc:
                        break;
                }
                return "";
            }
        }
    }
}
