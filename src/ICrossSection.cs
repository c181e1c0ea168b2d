using BELMETO.Models;
using BELRORO.Controls;
using BELRORO.Views;
using System.Windows.Forms;

namespace BELRORO
{
    public interface ICrossSection
    {
        /// <summary>
        /// The view that hosts the section scene, the same one GetCurrentSectionScene reads from.
        /// </summary>
        CrossSectionView SectionView { get; set; }
        bool SavedChainages { get; set; }

        /// <summary>
        /// Get the cross section in the intersecting scene from the specified scene
        /// </summary>
        /// <param name="s">Scene 2D scene to use identify the transect from</param>
        /// <param name="e">Click event arguments</param>
        void GetCrossSection(BELMETOScene s, MouseEventArgs e);

        /// <summary>
        /// Return the current cross section to the main screen
        /// </summary>
        void ReturnCrossSection();

        /// <summary>
        /// Reset the crosssection screen scene to its original size
        /// </summary>
        void ResetCrossSection();

        /// <summary>
        /// Cancel loading of the cross section and return the scene to the main screen
        /// </summary>
        void CancelSection();

        /// <summary>
        /// Update the visibility of the cross section
        /// </summary>
        void UpdateSection();

        /// <summary>
        /// Draw the scale of the cross section onto the cross section screen
        /// </summary>
        void DrawSectionScale();

        /// <summary>
        /// Has the (sender, MouseEventArgs) shape of a mouse event handler, so it can be wired
        /// straight to a click event.
        /// </summary>
        void SectionClick(object sender, MouseEventArgs e);
        void RedrawSection();

        void ManageSectionChainages();
        /// <summary>
        /// BELMETO.Models.CrossSection is written in full so the model type is named plainly next
        /// to the BELRORO types in scope.
        /// </summary>
        void AddSectionBounds(BELMETO.Models.CrossSection section);
        void ClearSectionBounds();
        void UpdateSectionBoundsColor(BELMETO.Models.CrossSection section);
        /// <summary>
        /// Takes the source scene and mouse event, as GetCrossSection does.
        /// </summary>
        void UpdateSectionClippingBox(BELMETO.Models.CrossSection section, BELMETOScene scene, MouseEventArgs e);
        void LoadGrid();

        SectionScene GetCurrentSectionScene();
    }
}
