namespace Jallatia
{
	/// <summary>
	/// Pairs a write choice with whether that choice is currently available.
	/// </summary>
	public class CSVWritingSelections
	{
		//encapsulate a write value with a write availibility variable
		public bool Value { get; set; }
		public bool Active { get; set; }
	}

	/// <summary>
	/// Global CSV output choices shared by the whole application through static state.
	/// </summary>
	public static class CSVPropertiesDefinition
	{
		//CSV property choice to avoid missing field properties when calling class function
		static private CSVWritingSelections rawDataWrite = new CSVWritingSelections();
		static private CSVWritingSelections rmsRolling = new CSVWritingSelections();
		static private CSVWritingSelections rmsPerPeriod = new CSVWritingSelections();
		static private CSVWritingSelections peakToPeak = new CSVWritingSelections();
		static private CSVWritingSelections concentrationCalc = new CSVWritingSelections();
		static private CSVWritingSelections concentrationDataPerEmit = new CSVWritingSelections();
		//decided to declare more than use all - therefore any addition of variables
		//into the Class will not upset the use of its encloding variables.

		static public bool RawDataWrite
		{
			get { return rawDataWrite.Value; }
			set { rawDataWrite.Value = value; }
		}
		static public bool RMSRolling
		{
			get { return rmsRolling.Value; }
			set { rmsRolling.Value = value; }
		}
		static public bool RMSPerPeriod
		{
			get { return rmsPerPeriod.Value; }
			set { rmsPerPeriod.Value = value; }
		}
		static public bool PeakToPeak
		{
			get { return peakToPeak.Value; }
			set { peakToPeak.Value = value; }
		}
		static public bool ConcentrationCalc
		{
			get { return concentrationCalc.Value; }
			set { concentrationCalc.Value = value; }
		}
		static public bool ConcentrationDataPerEmit
		{
			get { return concentrationDataPerEmit.Value; }
			set { concentrationDataPerEmit.Value = value; }
		}

		/// <summary>
		/// Only the concentration calculation exposes its Active flag; the other options expose
		/// just Value.
		/// </summary>
		static public bool ConcentrationCalcVisible
		{
			get { return concentrationCalc.Active; }
			set { concentrationCalc.Active = value; }
		}
	}

}
