namespace BELRORO.Views
{
    /// <summary>
    /// The section view that shows a DTM view's live section: a cross section view whose scene
    /// draws the section model taken along the line drawn in its parent DTM view. Its scene's
    /// parent is this view, which fills its grid each time a section is taken.
    /// </summary>
    public class LiveSectionView : CrossSectionView
    {
        public LiveSectionView(DTMView parentView)
        {
            ParentDTMView = parentView;
        }
    }
}
