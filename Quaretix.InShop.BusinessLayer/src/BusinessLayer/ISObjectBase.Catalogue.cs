using Quaretix.InShop.BusinessLayer.FileRemoving;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Odkazy objektu (z jeho ISObjectu) a mazani souboru smazaneho objektu.
	/// </summary>
	public abstract partial class ISObjectBase
	{
		/// <summary>
		/// Vsechny odkazy objektu.
		/// </summary>
		public URLReferenceCollection AllUrlReferences
		{
			get { return ISObject.UrlReferences; }
		}

		/// <summary>
		/// Odkazy, ktere nejsou chranene ani soubory popisu.
		/// </summary>
		public URLReferenceCollection OtherUrlReferences
		{
			get { return ISObject.OtherUrlReferences; }
		}

		public URLReferenceCollection ProtectedUrlReferences
		{
			get { return ISObject.ProtectedUrlReferences; }
		}

		/// <summary>
		/// Po smazani objektu preda jeho soubory (obrazky, prilohy) mazaci souboru business vrstvy
		/// (BusinessCore.FileRemovers), ma-li pro typ objektu nejaky.
		/// </summary>
		private void RemoveFilesOfDeleted()
		{
			IFileRemover remover = _BusinessCore.FileRemovers != null ? _BusinessCore.FileRemovers.GetFileRemover(GetType()) : null;
			if (remover != null)
				remover.RemoveFiles(this, "Object deleted");
		}
	}
}
