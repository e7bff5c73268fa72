namespace DTMLoopTestModule
{
	/// <summary>
	/// This class encapsulates all the definitions used for this project.
	/// </summary>
	public class LocalDefinitions
	{
		/// <summary>
		/// The registration identity of this module; changing it makes hosts see it as a different
		/// module.
		/// </summary>
		public const string DTM_CLASSID = "FC3676EF-AD5C-4dd9-97BE-BDE0EC83BB56";
		public const string DTM_PROGID  = "DTMLoopTestModule.modLoopTest";	

		public LocalDefinitions()
		{
		}
	}
}
