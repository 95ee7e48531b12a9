/*
 * Each test takes a core from the class fixture's database. Core seeds Czech and English once and
 * makes Czech active. Objects are saved through one core and read through another, so the
 * assertions check what a second core reads. PictureRemover records file removals in a list, which
 * lets the picture test check when a shared level picture may go.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.FileRemoving;
using Xunit;

namespace Quaretix.InShop.BusinessLayer.Tests
{
	/// <summary>
	/// The catalogue on its own shop database: levels under the root with their names in the languages, products placed
	/// in them, URL references of a product, and the picture checks the file removers rely on.
	/// </summary>
	public class CatalogueTests : IClassFixture<ShopDatabaseFixture>
	{
		private readonly ShopDatabaseFixture _Db;

		public CatalogueTests(ShopDatabaseFixture db)
		{
			_Db = db;
		}

		private BusinessCore Core()
		{
			BusinessCore core = _Db.CreateCore();
			// The check and the inserts run under one lock on the shared fixture, so two tests of
			// this class cannot both find CS missing and save it twice.
			lock (_Db)
			{
				if (core.GetLanguage("CS") == null)
				{
					Language cs = new Language(core);
					cs.Name = "Čeština";
					cs.Code = "CS";
					cs.IsDefault = true;
					cs.Save();
					Language en = new Language(core);
					en.Name = "English";
					en.Code = "EN";
					en.Save();
				}
			}
			// Czech is made active so that Name on levels and products reads and writes the Czech
			// attributes.
			core.ActiveLanguage = core.GetLanguage("CS");
			return core;
		}

		private static Level NewLevel(BusinessCore core, Level parent, string name)
		{
			// The level is saved at once, so later levels and products can be placed under it.
			Level level = parent.CreateSubLevel();
			level.Name = name;
			level.Save();
			return level;
		}

		[Fact]
		public void ProductInCategoryIsSavedAndLoadedWithItsLanguageAttributes()
		{
			BusinessCore core = Core();
			Level department = NewLevel(core, core.GetLevelRoot(), "Foto");
			Level categorization = NewLevel(core, department, "Podle typu");
			Level category = NewLevel(core, categorization, "Kompakty");
			// The English Name is stored beside the Czech one, and the category is saved again to
			// store it.
			category.AddNewLanguageAttrs(core.GetLanguage("EN")).Name = "Compacts";
			category.Save();

			Product product = new Product(core);
			product.CatalogueNumber = "CAM-1";
			product.Name = "Fotoaparát";
			product.AddNewLanguageAttrs(core.GetLanguage("EN")).Name = "Camera";
			product.AmountInStore = 3;
			product.AddNewLevel(category);
			product.Save();
			Assert.Equal(EnumSaveState.standardData, product.GetTotalSaveState());

			BusinessCore other = Core();
			Product loaded = other.GetProduct("CAM-1");
			Assert.Equal(product.IDProduct, loaded.IDProduct);
			Assert.Equal("Fotoaparát", loaded.Name);
			Assert.Equal(3, loaded.AmountInStore);
			Assert.Equal(4, loaded.ISObject.IDISObjectType);
			Assert.Equal(1, loaded.Inlevels.Count);
			// With true, levels above the product's own level count too, so the department two
			// steps up matches; false checks only the levels the product is placed in.
			Assert.True(loaded.IsInLevel(department, true));
			Assert.False(loaded.IsInLevel(department, false));

			Level loadedCategory = loaded.Inlevels[0].Level;
			Assert.Equal("Kompakty", loadedCategory.Name);
			Assert.Equal(1, loadedCategory.Type);
			// Department and Categorization point to the first and second levels of the category's
			// chain under the root, and LevelPath joins the Czech names with " > ".
			Assert.Equal(department.IDLevel, loadedCategory.Department.IDLevel);
			Assert.Equal(categorization.IDLevel, loadedCategory.Categorization.IDLevel);
			Assert.Equal("Foto > Podle typu > Kompakty", loadedCategory.LevelPath);
			Assert.Equal(product.IDProduct, loadedCategory.ProductsInLevel[0].IDProduct);

			// Switching the active language changes what Name returns on objects already loaded,
			// without reloading them.
			other.ActiveLanguage = other.GetLanguage("EN");
			Assert.Equal("Camera", loaded.Name);
			Assert.Equal("Compacts", loadedCategory.Name);

			// The tree is built from the department's children: the categorization at the top, the
			// category beneath it, and each child item points back to the same parent item
			// instance.
			Tree tree = other.GetLevel(department.IDLevel, false).ChildLevels.GetTree(5);
			Assert.Equal(1, tree.Count);
			Assert.Equal(categorization.IDLevel, tree.GetSubItem(0).Dataobject.PrimaryKey);
			Assert.Equal(category.IDLevel, tree.GetSubItem(0).GetSubItem(0).Dataobject.PrimaryKey);
			Assert.Same(tree.GetSubItem(0), tree.GetSubItem(0).GetSubItem(0).ParentItem);

			Account dealer = core.CreateAccount();
			dealer.Username = "dealer";
			dealer.IDRole = (int)EnumRole.Customer;
			dealer.Save();
			// A special discount on the category makes the dealer show up for that level only; the
			// department above it reports no accounts.
			Discount special = dealer.RightsHolder.AddSpecialDiscountForLevel(category);
			special.Value = 5;
			special.Save();
			Assert.Equal("dealer", loadedCategory.GetAccountsWithSpecialDiscount()[0].Username);
			Assert.Equal(0, department.GetAccountsWithSpecialDiscount().Count);
		}

		[Fact]
		public void UrlReferenceOfAProductIsSavedLoadedAndRemoved()
		{
			BusinessCore core = Core();
			Product product = new Product(core);
			product.CatalogueNumber = "DOC-1";
			// AddNewOtherUrlReference puts the reference among the other references and not the
			// protected ones, as the counts after loading show.
			URLReference reference = product.ISObject.AddNewOtherUrlReference();
			reference.ReferenceType = (short)URLReferenceTypes.LocalSolution;
			reference.URLAddress = "manual.html";
			reference.WindowType = (short)URLReference.EnumUrlWindowPosition.NewWindow;
			reference.AddURLReferenceLangAttrs(core.GetLanguage("EN")).FileList = "manual.html;manual.css";
			product.Save();

			Product loaded = Core().GetProduct("DOC-1");
			Assert.Equal(1, loaded.OtherUrlReferences.Count);
			Assert.Equal(0, loaded.ProtectedUrlReferences.Count);
			URLReference read = loaded.OtherUrlReferences[0];
			Assert.Equal("manual.html", read.URLAddress);
			// A Guid is present after saving even though the test never sets one.
			Assert.False(string.IsNullOrEmpty(read.Guid));
			Assert.Equal("manual.html;manual.css", read.URLReferenceLangAttrs.FindAttrsByLang(core.GetLanguage("EN")).FileList);
			Assert.Equal(loaded.IDProduct, ((Product)read.Owner).IDProduct);

			// Removing by index and saving deletes the reference, and AllUrlReferences, which
			// covers both kinds, comes back empty.
			loaded.OtherUrlReferences.Remove(0);
			loaded.Save();
			Assert.Equal(0, Core().GetProduct("DOC-1").AllUrlReferences.Count);
		}

		/// <summary>
		/// Records removals in Removed instead of touching files; it is returned as the remover for
		/// every type and also acts as the level picture remover.
		/// </summary>
		private class PictureRemover : IGetFileRemover, IFileRemover, ILevelPictureRemover
		{
			public List<string> Removed = new List<string>();

			public IFileRemover GetFileRemover(Type type) { return this; }

			public bool RemoveFiles(BaseBusinessObject owner) { return RemoveFiles(owner, string.Empty); }

			public bool RemoveFiles(BaseBusinessObject owner, string Reason) { Removed.Add("files of " + owner.PrimaryKey); return true; }

			public void RemovePicture(Level level, string fileName, BusinessCore.EnumProductPicture type)
			{
				// A file name is recorded only when IsAmbiguousPicture returns false for it, which
				// the test expects once no other level holds the same name.
				if (!level.IsAmbiguousPicture(fileName))
					Removed.Add(fileName);
			}
		}

		[Fact]
		public void ReplacedLevelPictureIsRemovedOnlyWhenNoOtherLevelUsesIt()
		{
			BusinessCore core = Core();
			PictureRemover remover = new PictureRemover();
			// With FileRemovers set, saves on this core report their removals to the recorder.
			core.FileRemovers = remover;
			Level department = NewLevel(core, core.GetLevelRoot(), "Knihy");
			Level first = NewLevel(core, department, "A");
			Level second = NewLevel(core, department, "B");
			first.Picture = "shared.jpg";
			first.Save();
			second.Picture = "shared.jpg";
			second.Save();
			Assert.True(first.PictureExists("shared.jpg", (short)BusinessCore.EnumProductPicture.Picture));

			// first leaves shared.jpg while second still holds it, so nothing is recorded.
			first.Picture = "own.jpg";
			first.Save();
			Assert.Empty(remover.Removed);

			// Now no level holds shared.jpg any more, so it is recorded as removed.
			second.Picture = "other.jpg";
			second.Save();
			Assert.Equal(new[] { "shared.jpg" }, remover.Removed);

			// The ID is kept before deletion so that the recorded message and the lookup can be
			// checked after the level is gone.
			int id = second.IDLevel;
			// Marking the level as deleted and saving it removes it from the database, calls
			// RemoveFiles for it and takes it out of the department's child levels.
			second.SignedAsDeleted();
			second.Save();
			Assert.Equal("files of " + id, remover.Removed[1]);
			Assert.Null(core.GetLevel(id, false));
			Assert.Equal(1, department.ChildLevels.Count);
		}
	}
}
