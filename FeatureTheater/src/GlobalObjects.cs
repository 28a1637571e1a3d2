/*
 * Holds static state shared across the program: one EasylabelFeatures reference and an integer
 * starting at zero.
 */
using Briverix.Easylabel.Features;

namespace FeatureTheater
{
	class GlobalObjects
	{
		#region fields
		public static EasylabelFeatures mEZFeature;
		
		public static int Initialized = 0;
		#endregion fields
		
		#region construction
		/// <summary>
		/// Private by default, so only this class can create instances.
		/// </summary>
		GlobalObjects()
		{

		}
		#endregion construction
	}
}
