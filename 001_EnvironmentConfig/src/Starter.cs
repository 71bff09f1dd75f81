using System.Diagnostics;
namespace EnvironmentConfig
{
	/// <summary>
	/// Launches one program whose path is fixed at construction.
	/// </summary>
	public class Starter
	{
		/// <summary>
		/// Set target application path/name.
		/// </summary>
		protected string targetApp;

		/// <summary>
		/// Initializes a new instance of the <see cref="Starter"/> class.
		/// </summary>
		/// <param name="targetApp">Target app.</param>
		public Starter(string targetApp)
		{
			// Stored as given; nothing here checks that the file exists.
			this.targetApp = targetApp;
		}

		/// <summary>
		/// Check to start.
		/// </summary>
		public void CheckAndStart()
		{
			// Starts a new process on every call and passes no command-line arguments.
			Process.Start(targetApp, string.Empty);
		}

		/// <summary>
		/// Determines whether this instance is target app runnning.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if this instance is target app runnning; otherwise, <c>false</c>.
		/// </returns>
		public bool IsTargetAppRunnning()
		{
			return false;
		}

		/// <summary>
		/// Determines whether [is target auto runed].
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if [is target auto runed]; otherwise, <c>false</c>.
		/// </returns>
		public bool IsTargetAutoRuned()
		{
			return false;
		}

		/// <summary>
		/// Sets the target as auto start.
		/// </summary>
		public bool SetTargetAsAutoStart()
		{
			return false;
		}

	}
}
