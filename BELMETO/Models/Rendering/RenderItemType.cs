namespace BELMETO.Models.Rendering
{
    /// <summary>
    /// The one-per-scene overlays a scene can hold in its RenderItems dictionary (selection
    /// polygon, rubber-band line, highlights, markers and so on). Loading an item of a type
    /// replaces the previous one of that type.
    /// </summary>
    public enum RenderItemType
    {
        SelectionPolygon,
        TempLine,
        ZoomWindow,
        SelectedPoints,
        HighlightedPoints,
        FilteredPoints,
        PointIndicator,
        PointIndicatorAxis,
        DirectionArrows,
        SelectedPolyLine,
        HighlightedPolyLines,
        SelectedStandardLine,
        HighlightedStandardLines,
        SelectedLineFeatureItem,
        HighlightedLineFeatureItems,
        SectionDirectionTriangle,
        SectionMarkerPoint,
        VerticalSectionLine,
        /// <summary>The tunnel shape along the alignment, as triangles.</summary>
        TunnelShape,
        /// <summary>The tunnel shape's rings along the alignment, as line pairs.</summary>
        TunnelShapeIntervals,
        /// <summary>A background terrain model's triangles, coloured per vertex.</summary>
        BackgroundModel,
        /// <summary>The plan outlines of the sections taken at chainages, as line pairs coloured per vertex.</summary>
        SectionBounds
    }
}
