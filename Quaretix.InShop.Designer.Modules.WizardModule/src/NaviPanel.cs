/*
 * Builds a vertical list of navigation rows, one per wizard page, and keeps each row's look in
 * step with the wizard. LinksPrepared must run first: it creates each LinkLabel and PictureBox
 * pair and wraps it in a NaviPage, in the order of the pages it is given. refreshLinksState then
 * walks that list in order, handing each page's NextPageKey on to the next entry, so pages off the
 * current route are marked as jumped over. AreAllPagesVisited and IsToSave read the resulting
 * states, while ReplacePage and SetPageAsFinished adjust single entries afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    partial class NaviPanel
    {
        /// <summary>
        /// Attached to each link's LinkClicked inside LinksPrepared, so only a handler assigned
        /// before that call reaches the links.
        /// </summary>
        public LinkLabelLinkClickedEventHandler linkLabelClick;
        /// <summary>
        /// Holds the entries in the order of the list passed to LinksPrepared; ReplacePage indexes
        /// into this order.
        /// </summary>
        List<NaviPage> _NaviPages = new List<NaviPage>();

        public void LinksPrepared(List<IWizardPage> sortedPages)
        {
            int Top = 25;
            int linkWidth = 75;
            // Label width is the panel width minus the 22-pixel left offset where labels start and
            // a 3-pixel right margin, e.g. 200 gives 175.
            linkWidth = this.Width - 22 - 3;

            // Rows start at y = 25 and step by 44 pixels, so the first three pages sit at 25, 69
            // and 113.
            foreach (IWizardPage page in sortedPages)
            {
                LinkLabel linkLabel = new LinkLabel();
                if (linkLabelClick!=null)
                    linkLabel.LinkClicked += linkLabelClick;
                linkLabel.Font = new Font(linkLabel.Font.FontFamily, 9);
                linkLabel.Location = new Point(22, Top);
                linkLabel.AutoSize = false;
                linkLabel.LinkColor = System.Drawing.Color.FromArgb(80, 80, 80);
                linkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
                linkLabel.Height = 32;
                linkLabel.Width = linkWidth;
                linkLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                // The link's data is the page key, which lets a click handler tell which page was
                // chosen.
                linkLabel.Links.Add(0, 100, page.PageKey);                
                linkLabel.Text = page.NavigatorCaption;
                Controls.Add(linkLabel);

                PictureBox picture = new PictureBox();
                picture.Image = global::WizardModule.Properties.Resources.bullet_arrow;
                picture.Location = new Point(3, Top);
                picture.Height = 18;
                picture.Width = 18;
                Controls.Add(picture);

                Top += 44;

                // The NaviPage constructor calls setAsNotSet, which replaces the arrow image with
                // the grey bullet and disables the label.
                NaviPage naviPage = new NaviPage(linkLabel, picture, page);
                _NaviPages.Add(naviPage);
            }

            
        }

        /// <summary>
        /// lastNextPageKey starts empty, so the first entry is never jumped over. A jumped entry
        /// does not update the key, so the chain continues from the last page on the route.
        /// Example: with pages A, B, C and A.NextPageKey = "C", B is marked JUMP_OVER and C is
        /// compared against "C". The returned result is the last entry's validation, or a new
        /// ValidationResult if the list is empty.
        /// </summary>
        public ValidationResult refreshLinksState(IWizardPage CurrentPage)
        {
            String lastNextPageKey = String.Empty;
            ValidationResult validationResult = new ValidationResult();
            foreach (NaviPage naviPage in _NaviPages)
            {
                validationResult = naviPage.refreshNaviLinkState(CurrentPage, lastNextPageKey);
				if (naviPage.NaviPageState != NaviPageStateEnum.JUMP_OVER)
				{
                   lastNextPageKey = naviPage.Page.NextPageKey;
                }                    
			}
            return validationResult;
        }

        /// <summary>
        /// An entry still in NOT_SET counts as unvisited unless it is an IWizardPageEmpty whose
        /// EmptyPage is true. An empty list returns true.
        /// </summary>
        public bool AreAllPagesVisited()
        {
            foreach (NaviPage naviPage in _NaviPages)
            {
                if (naviPage.NaviPageState == NaviPageStateEnum.NOT_SET)
                {
                    if (naviPage.Page is IWizardPageEmpty)
                    {
                        if (!(naviPage.Page as IWizardPageEmpty).EmptyPage)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true once any entry is VALID; an empty list gives false.
        /// </summary>
        public bool IsToSave()
        {
            foreach (NaviPage naviPage in _NaviPages)
            {
                if (naviPage.NaviPageState == NaviPageStateEnum.VALID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only the page object is swapped; the label text, the image and the state stay as they
        /// were. An index outside the list throws ArgumentOutOfRangeException.
        /// </summary>
        public void ReplacePage(int index, IWizardPage page)
        {
            _NaviPages[index].Page = page;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // NaviPanel
            // 
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Matches by PageKey rather than by reference, so a page swapped in by ReplacePage is
        /// still found. The first match wins, and null is returned when nothing matches.
        /// </summary>
        private NaviPage findNaviPage(IWizardPage page)
        {
            for (int i = 0; i < _NaviPages.Count; i++)
            {
                if (_NaviPages[i].Page.PageKey == page.PageKey)
                    return _NaviPages[i];
            }
            return null;
        }

        /// <summary>
        /// A page whose key is not in the list is ignored.
        /// </summary>
        internal void SetPageAsFinished(IWizardPage page)
        {
            NaviPage naviPage = findNaviPage(page);
            if (naviPage != null)
            {
                naviPage.setAsValid();
            }
        }
    }
}
