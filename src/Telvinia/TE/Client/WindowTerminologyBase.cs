using Telvinia.Data.Base;
using Telvinia.UIForms.TE;
using Telvinia.TE.Forms;

namespace Telvinia.TE.Client
{
	#region class WindowTerminologyBase
	/// <summary>Base class for terminology like windows.</summary>
	public abstract class WindowTerminologyBase : Window
	{
		#region canRead, canWrit, canAdd, canSelTermi
		/// <summary>The user has right to read any of the loaded terms, see <see cref="Rights.CanReadTerminology"/>.</summary>
		public bool canRead => hasSelTC && Rights.CanReadTerminology;
		/// <summary>The user has right to modify any of the loaded terms, see <see cref="Rights.CanWriteTerminology"/>.</summary>
		public bool canWrit => hasSelTC && Rights.CanWriteTerminology;
		/// <summary>The user has right to add new terms, see <see cref="Rights.CanCreateOrAddTerminology"/>.</summary>
		public bool canAdd => isDB && Rights.CanCreateOrAddTerminology;
		public bool canSelTermi => hasAnyTermi && ((SessionIF1)Session_).TaskRights.CanReadTerminology;
		#endregion canRead, canWrit, canAdd, canSelTermi

		#region //// Constructor -----------------------------
		/// <summary>Calls base.</summary>
		public WindowTerminologyBase(SessionIF session, string name) : base(session, name)
		{ }
		#endregion //// Constructor

		#region ForceReload
		/// <summary>Delete cached terminology, update window so that the terminology are reloaded from database, when requested.</summary>
		/// <remarks>
		/// Must be called whenever editing terminology but not using <see cref="Client.MainForm"/>.
		/// Must be called after changes, not before, because queried terminology may cache values until next <c>ForceReload</c>.
		/// </remarks>
		public abstract void ForceReload();
		#endregion ForceReload
	}
	#endregion class WindowTerminologyBase
}
