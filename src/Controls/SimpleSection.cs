using GlmNet;
using BELMETO;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Services;
using BELRORO.Services;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BELRORO.Controls
{
    /// <summary>
    /// Simple Cross Section
    /// </summary>
    public class SimpleSection : Scene
    {
        SharpGL.Shaders.ShaderProgram rgb2DShader;

        /// <summary>
        /// The section to be displayed
        /// </summary>
        public CrossSection CurrentSection = new CrossSection();
        /// <summary>
        /// Dictionary of vertex buffers for lines at or below design level
        /// </summary>
        public Dictionary<string, List<object>> UnderBreakLines = new Dictionary<string, List<object>>();
        /// <summary>
        /// Dictionary of vertex buffers for lines at or above design level
        /// </summary>
        public Dictionary<string, List<object>> OverBreakLines = new Dictionary<string, List<object>>();
        /// <summary>
        /// Dictionary of vertex buffers for lines filling under the design level
        /// </summary>
        public Dictionary<string, List<object>> UnderBreakShading = new Dictionary<string, List<object>>();
        /// <summary>
        /// Dictionary of vertex buffers for lines filling over the design level
        /// </summary>
        public Dictionary<string, List<object>> OverBreakShading = new Dictionary<string, List<object>>();
        /// <summary>
        /// Dictionary of whether each object in the section should be displayed
        /// </summary>
        public Dictionary<string, bool> DisplayData = new Dictionary<string, bool>();
        /// <summary>
        /// Dictionary of whether each object in the section should be scaled to fit the window
        /// </summary>
        public Dictionary<string, bool> ScaleToFit = new Dictionary<string, bool>();
        string datum = Program.Language["CS_0006"];
        string design = Program.Language["TS_0134"];
        string fittedDesign = Program.Language["TS_0138"];
        string dynamicProfile = Program.Language["TS_0135"];
        string fittedDynamicProfile = Program.Language["TS_0139"];
        string underOverBreak = Program.Language["TS_0112"];
        string bestFit = Program.Language["CS_0008"];
        string fitted = Program.Language["CS_0007"];
        string rails = Program.Language["TS_0141"];
        string fittedRails = Program.Language["TS_0142"];

        /// <summary>
        /// Initialise a simple cross section window
        /// </summary>
        public SimpleSection() : base()
        {
        }

        bool shadersCreated = false;
        /// <summary>
        /// Setup the shaders used in this simple cross section window
        /// </summary>
        void SetupShaders()
        {
            // Re-enters on the control's own thread, since the GL context is made current there.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => {
                    SetupShaders();
                }));
                return;
            }

            // Shader programs belong to whichever context is current, so this control's context
            // must be current before they are created.
            if (SharpGL.Win32.wglGetCurrentContext() != OpenGL.RenderContextProvider.RenderContextHandle)
            {
                OpenGL.MakeCurrent();
                SharpGL.Win32.wglMakeCurrent(OpenGL.RenderContextProvider.DeviceContextHandle, OpenGL.RenderContextProvider.RenderContextHandle);
            }

            OpenGL.ClearColor(ApplicationSettings.Section.BackgroundColor.R / 255.0f, ApplicationSettings.Section.BackgroundColor.G / 255.0f, ApplicationSettings.Section.BackgroundColor.B / 255.0f, 0);

            string _2DShader = OpenGLHelpers.LoadShaderSource("2DShader.vert");
            string rgbShaderVert = OpenGLHelpers.LoadShaderSource("ShaderRGB.vert");
            string rgbShaderFrag = OpenGLHelpers.LoadShaderSource("ShaderRGB.frag");

            rgbShader = new SharpGL.Shaders.ShaderProgram();
            rgbShader.Create(OpenGL, rgbShaderVert, rgbShaderFrag, null);
            // Attribute slot 0 carries positions and slot 1 carries colours.
            rgbShader.BindAttributeLocation(OpenGL, 0, "in_position");
            rgbShader.BindAttributeLocation(OpenGL, 1, "in_color");
            rgbShader.AssertValid(OpenGL);

            rgb2DShader = new SharpGL.Shaders.ShaderProgram();
            rgb2DShader.Create(OpenGL, _2DShader, rgbShaderFrag, null);
            rgb2DShader.BindAttributeLocation(OpenGL, 0, "in_position");
            rgb2DShader.BindAttributeLocation(OpenGL, 0, "in_color");
            rgb2DShader.AssertValid(OpenGL);

            // Reached only if nothing above threw. A failed attempt leaves the flag false, and the
            // next Initialize tries again.
            shadersCreated = true;
        }

        /// <summary>
        /// Initialise the simple cross section window to display the specified cross section model bounds
        /// </summary>
        /// <param name="bounds">The model bounds of the cross section to display</param>
        /// <param name="reset">Whether to reset the camera angle matrices to the default state</param>
        /// <param name="updateZoom">Whether to update the zoom level of the window</param>
        public override void Initialize(Bounds bounds, bool reset = false, bool updateZoom = false)
        {
            try
            {
                if (!shadersCreated)
                {
                    SetupShaders();
                }

                // Width and height are cached for the projection and for the screen-to-model
                // conversions.
                w = Width;
                h = Height;

                if (reset)
                {
                    ResetValues();
                }

                // Zoom is recomputed from the bounds only on a reset or an explicit request.
                // Otherwise the user's current zoom and pan are kept.
                if (reset | updateZoom)
                {
                    // Use the maximum distance between minimum and maximum X and Y to set the initial zoom level
                    StartZoom = -(float)Math.Max((bounds.Max.X - bounds.Min.X) * (w / w), (bounds.Max.Y - bounds.Min.Y) * (w / h));
                    projZoomLevel = StartZoom;
                    projCurZoom = -projZoomLevel;
                    // The eye sits at curZoom on Z and looks toward bounds.Max.Z, where all
                    // section vertices are drawn. If the fit distance is smaller than Max.Z, the
                    // eye is pushed to one unit beyond Max.Z so the geometry stays in front of it.
                    // For example, width 30 and Max.Z 50 put the eye at 51.
                    if (-StartZoom < bounds.Max.Z)
                    {
                        // If the zoom level is less than the maximum distance between minimum and maximum Z needed to fit the cross section on the screen

                        // Set the initial zoom level to a level that will fit the bounds
                        ZoomLevel = -(float)bounds.Max.Z + 1;
                        curZoom = (float)bounds.Max.Z + 1;
                    }
                    else
                    {
                        ZoomLevel = projZoomLevel;
                        curZoom = projCurZoom;
                    }
                }

                ModelBounds = bounds;
                aspect = w / h;
                // Horizontal extent is centred on the view and spans -projZoomLevel. Vertical
                // extent is divided by the aspect ratio to keep model units square on screen. For
                // example, projZoomLevel -40 with aspect 2 gives X -20..20 and Y -10..10.
                ProjectionMatrix = glm.ortho((float)(projZoomLevel / 2.0), (float)(projCurZoom / 2.0), (float)(projZoomLevel / 2.0 / aspect), (float)(projCurZoom / 2.0 / aspect), 0.0f, 10000.0f);
                // Looks straight down the Z axis, so panning is carried entirely by LastX and
                // LastY.
                ViewMatrix = glm.lookAt(new GlmNet.vec3(LastX, LastY, curZoom), new GlmNet.vec3(LastX, LastY, (float)bounds.Max.Z), new GlmNet.vec3(0, 1, 0));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Close the current cross section window
        /// </summary>
        public override void CloseScene()
        {
            // Replaced with an empty section rather than null, so later picks and draws still have
            // a section to read.
            CurrentSection = new CrossSection();
            base.CloseScene();
        }

        /// <summary>
        /// Setup the dictionaries of whether to display an object and whether to scale it to fit the window
        /// </summary>
        /// <param name="section">THe section to be displayed in the window</param>
        public void SetupDisplayData(CrossSection section)
        {
            CurrentSection = section;
            DisplayData = new Dictionary<string, bool>();
            ScaleToFit = new Dictionary<string, bool>();

            // The translated labels double as keys. If two labels had the same text, Add would
            // throw on the duplicate.
            DisplayData.Add(datum, true);
            ScaleToFit.Add(datum, true);

            // If there is a design shape defined, add a setting to display the design shape and fitted lines
            if (section.DesignShape != null && section.DesignPoints.Count >= 1)
            {
                DisplayData.Add(design, true);
                ScaleToFit.Add(design, true);

                DisplayData.Add(fittedDesign, false);
                ScaleToFit.Add(fittedDesign, false);
            }

            // If there is a dynamic shape defined, add a setting to display the dynamic shape and fitted lines
            if (section.DynamicShape != null && section.DynamicPoints.Count >= 1)
            {
                DisplayData.Add(dynamicProfile, true);
                ScaleToFit.Add(dynamicProfile, true);

                DisplayData.Add(fittedDynamicProfile, false);
                ScaleToFit.Add(fittedDynamicProfile, false);
            }

            // If there are overbreak and underbreak values, add a setting to display them
            if (section.Clearances != null && section.Clearances.Count >= 1)
            {
                DisplayData.Add(underOverBreak, true);
                ScaleToFit.Add(underOverBreak, true);
            }

            // If a best fit circle is defined, add a setting to display it
            if (section.BestFitCircle != null && section.BestFitCircle.Count >= 1)
            {
                DisplayData.Add(bestFit, false);
                ScaleToFit.Add(bestFit, false);
            }

            // If there are left and right rails defined, add a setting to display them
            if (section.LeftRail != null && section.LeftRail.Count >= 1 && section.RightRail != null && section.RightRail.Count >= 1)
            {
                DisplayData.Add(rails, true);
                ScaleToFit.Add(rails, true);

                // If there are fitted left and right rails defined, add a setting to display them
                if (section.FittedLeftRail != null && section.FittedLeftRail.Count >= 1 && section.FittedRightRail != null && section.FittedRightRail.Count >= 1)
                {
                    DisplayData.Add(fittedRails, false);
                    ScaleToFit.Add(fittedRails, false);
                }
            }
        }

        /// <summary>
        /// Update the dictionaries of whether to display an object and whether to scale it to fit the window
        /// </summary>
        /// <param name="section">THe section to be displayed in the window</param>
        public void UpdateDisplayData(CrossSection section)
        {
            if (section == null)
            {
                return;
            }

            CurrentSection = section;
            Dictionary<string, bool> displayData = new Dictionary<string, bool>();
            Dictionary<string, bool> scaleToFit = new Dictionary<string, bool>();
            displayData.Add(datum, true);
            scaleToFit.Add(datum, true);

            // If there is a design shape defined, add a setting to display the design shape and fitted lines
            if (section.DesignShape != null && section.DesignPoints.Count >= 1)
            {
                displayData.Add(design, true);
                scaleToFit.Add(design, true);

                displayData.Add(fittedDesign, false);
                scaleToFit.Add(fittedDesign, false);
            }

            // If there is a dynamic shape defined, add a setting to display the dynamic shape and fitted lines
            if (section.DynamicShape != null && section.DynamicPoints.Count >= 1)
            {
                displayData.Add(dynamicProfile, true);
                scaleToFit.Add(dynamicProfile, true);

                displayData.Add(fittedDynamicProfile, false);
                scaleToFit.Add(fittedDynamicProfile, false);
            }

            // If there are overbreak and underbreak values, add a setting to display them
            if (section.Clearances != null && section.Clearances.Count >= 1)
            {
                displayData.Add(underOverBreak, true);
                scaleToFit.Add(underOverBreak, true);
            }

            // If a best fit circle is defined, add a setting to display it
            if (section.BestFitCircle != null && section.BestFitCircle.Count >= 1)
            {
                displayData.Add(bestFit, false);
                scaleToFit.Add(bestFit, false);
            }

            // If there are left and right rails defined, add a setting to display them
            if (section.LeftRail != null && section.LeftRail.Count >= 1 && section.RightRail != null && section.RightRail.Count >= 1)
            {
                displayData.Add(rails, true);
                scaleToFit.Add(rails, true);

                // If there are fitted left and right rails defined, add a setting to display them
                if (section.FittedLeftRail != null && section.FittedLeftRail.Count >= 1 && section.FittedRightRail != null && section.FittedRightRail.Count >= 1)
                {
                    displayData.Add(fittedRails, false);
                    scaleToFit.Add(fittedRails, false);
                }
            }

            // Loops by index instead of foreach. On .NET Framework, writing a value through the
            // indexer bumps the dictionary version, which would make a foreach over Keys throw.
            for (int i = 0; i < displayData.Keys.Count; i++)
            {
                // For each setting, update with existing value if it exists
                string key = displayData.Keys.ElementAt(i);
                if (DisplayData.ContainsKey(key))
                {
                    displayData[key] = DisplayData[key];
                }
            }
            for (int i = 0; i < scaleToFit.Keys.Count; i++)
            {
                // For each setting, update with existing value if it exists
                string key = scaleToFit.Keys.ElementAt(i);
                if (ScaleToFit.ContainsKey(key))
                {
                    scaleToFit[key] = ScaleToFit[key];
                }
            }
            // Both dictionaries are swapped in only once fully built, so Draw never sees a
            // half-filled one. Features missing from the new section lose their entries. Those
            // still present keep the user's earlier on/off choice.
            DisplayData = displayData;
            ScaleToFit = scaleToFit;
        }

        /// <summary>
        /// Draw the cross section within the window
        /// </summary>
        public override void Draw()
        {
            try
            {
                // Serialises the whole draw with any other code taking the same lock. The early
                // return further down still releases it.
                lock (Program.MainForm.DrawLock)
                {
                    // Make the OpenGL window the active context
                    if (SharpGL.Win32.wglGetCurrentContext() != OpenGL.RenderContextProvider.RenderContextHandle)
                    {
                        OpenGL.MakeCurrent();
                        SharpGL.Win32.wglMakeCurrent(OpenGL.RenderContextProvider.DeviceContextHandle, OpenGL.RenderContextProvider.RenderContextHandle);
                    }

                    // Set the OpenGL background clear color from the settings file
                    OpenGL.ClearColor(ApplicationSettings.Section.BackgroundColor.R / 255.0f, ApplicationSettings.Section.BackgroundColor.G / 255.0f, ApplicationSettings.Section.BackgroundColor.B / 255.0f, 0);
                    OpenGL.Clear(SharpGL.OpenGL.GL_COLOR_BUFFER_BIT | SharpGL.OpenGL.GL_DEPTH_BUFFER_BIT);

                    // The screen is cleared even when the shaders do not exist yet, so the window
                    // never shows stale content.
                    if (rgbShader == null || rgb2DShader == null)
                        return;

                    // Setup the shader and enable any options
                    rgbShader.Bind(OpenGL);
                    rgbShader.SetUniformMatrix4(OpenGL, "worldMatrix", WorldMatrix.to_array());
                    // Depth testing is on for the section geometry. It is turned off again for the
                    // overlays drawn afterwards.
                    OpenGL.Enable(SharpGL.OpenGL.GL_DEPTH_TEST);

                    // Set the size of points from the settings file
                    float pointSize = (float)ApplicationSettings.Section.PointSize;

                    // If we should be displaying the over/undersize, redraw the lines and filled areas to allow for different display settings
                    if (DisplayData.ContainsKey(underOverBreak) && DisplayData[underOverBreak])
                    {
                        if (ApplicationSettings.Tunnel.DisplayOverbreak)
                        {
                            // Redraw the overbreak area lines
                            foreach (string key in OverBreakLines.Keys)
                            {
                                List<object> curVertBuffer = OverBreakLines[key];

                                // Buffer entries hold the vertex array at index 0 and the vertex
                                // count at index 3. Shorter entries are skipped.
                                if (curVertBuffer.Count >= 4)
                                {
                                    SharpGL.VertexBuffers.VertexBufferArray vertexBufferArray = curVertBuffer[0] as SharpGL.VertexBuffers.VertexBufferArray;
                                    int vertNum = (int)curVertBuffer[3];

                                    vertexBufferArray.Bind(OpenGL);
                                    OpenGL.LineWidth(1);
                                    OpenGL.DrawArrays(SharpGL.OpenGL.GL_LINE_LOOP, 0, vertNum);
                                    vertexBufferArray.Unbind(OpenGL);
                                }
                            }

                            // If we are filling the overbreak area, redraw that area as well
                            if (ApplicationSettings.Tunnel.OverbreakShadingType != FillType.NONE)
                            {
                                foreach (string key in OverBreakShading.Keys)
                                {
                                    List<object> curVertBuffer = OverBreakShading[key];

                                    if (curVertBuffer.Count >= 4)
                                    {
                                        SharpGL.VertexBuffers.VertexBufferArray vertexBufferArray = curVertBuffer[0] as SharpGL.VertexBuffers.VertexBufferArray;
                                        int vertNum = (int)curVertBuffer[3];

                                        vertexBufferArray.Bind(OpenGL);
                                        OpenGL.LineWidth(1);
                                        // A solid fill is drawn as triangles. Any other fill type
                                        // draws the same buffer as separate line segments.
                                        OpenGL.DrawArrays(ApplicationSettings.Tunnel.OverbreakShadingType == FillType.SOLIDFILL ? SharpGL.OpenGL.GL_TRIANGLES : SharpGL.OpenGL.GL_LINES, 0, vertNum);
                                        vertexBufferArray.Unbind(OpenGL);
                                    }
                                }
                            }
                        }

                        if (ApplicationSettings.Tunnel.DisplayUnderbreak)
                        {
                            // Redraw the underbreak area lines
                            foreach (string key in UnderBreakLines.Keys)
                            {
                                List<object> curVertBuffer = UnderBreakLines[key];

                                if (curVertBuffer.Count >= 4)
                                {
                                    SharpGL.VertexBuffers.VertexBufferArray vertexBufferArray = curVertBuffer[0] as SharpGL.VertexBuffers.VertexBufferArray;
                                    int vertNum = (int)curVertBuffer[3];

                                    vertexBufferArray.Bind(OpenGL);
                                    OpenGL.LineWidth(1);
                                    OpenGL.DrawArrays(SharpGL.OpenGL.GL_LINE_LOOP, 0, vertNum);
                                    vertexBufferArray.Unbind(OpenGL);
                                }
                            }

                            // If we are filling the underbreak area, redraw that area as well
                            if (ApplicationSettings.Tunnel.UnderbreakShadingType != FillType.NONE)
                            {
                                foreach (string key in UnderBreakShading.Keys)
                                {
                                    List<object> curVertBuffer = UnderBreakShading[key];

                                    if (curVertBuffer.Count >= 4)
                                    {
                                        SharpGL.VertexBuffers.VertexBufferArray vertexBufferArray = curVertBuffer[0] as SharpGL.VertexBuffers.VertexBufferArray;
                                        int vertNum = (int)curVertBuffer[3];

                                        vertexBufferArray.Bind(OpenGL);
                                        OpenGL.LineWidth(1);
                                        OpenGL.DrawArrays(ApplicationSettings.Tunnel.UnderbreakShadingType == FillType.SOLIDFILL ? SharpGL.OpenGL.GL_TRIANGLES : SharpGL.OpenGL.GL_LINES, 0, vertNum);
                                        vertexBufferArray.Unbind(OpenGL);
                                    }
                                }
                            }
                        }
                    }

                    List<string> lineKeys = new List<string>();
                    bool temp;

                    // Grab the keys of lines that we need to display in this window
                    if (DisplayData.TryGetValue(rails, out temp) && temp)
                    {
                        lineKeys.Add("LRail");
                        lineKeys.Add("RRail");
                    }
                    if (DisplayData.TryGetValue(design, out temp) && temp)
                    {
                        lineKeys.Add("design");
                    }
                    if (DisplayData.TryGetValue(dynamicProfile, out temp) && temp)
                    {
                        lineKeys.Add("dynamic");
                    }
                    if (DisplayData.TryGetValue(bestFit, out temp) && temp)
                    {
                        lineKeys.Add("BestFit");
                    }

                    // Redraw each of these lines
                    foreach (string key in lineKeys)
                    {
                        if (LineToolBuffers.ContainsKey(key))
                        {
                            List<object> curVertBuffer = LineToolBuffers[key];

                            if (curVertBuffer.Count >= 4)
                            {
                                SharpGL.VertexBuffers.VertexBufferArray vertexBufferArray = curVertBuffer[0] as SharpGL.VertexBuffers.VertexBufferArray;
                                int vertNum = (int)curVertBuffer[3];

                                vertexBufferArray.Bind(OpenGL);
                                OpenGL.LineWidth(1);
                                // LINE_LOOP closes each outline back to its first vertex.
                                OpenGL.DrawArrays(SharpGL.OpenGL.GL_LINE_LOOP, 0, vertNum);
                                vertexBufferArray.Unbind(OpenGL);
                            }
                        }
                    }

                    lineKeys = new List<string>();

                    // Grab the keys of lines that we need to display in this window
                    if (DisplayData.TryGetValue(fittedDesign, out temp) && temp)
                    {
                        lineKeys.Add("designFit");
                    }
                    if (DisplayData.TryGetValue(fittedDynamicProfile, out temp) && temp)
                    {
                        lineKeys.Add("dynamicFit");
                    }
                    if (DisplayData.TryGetValue(fittedRails, out temp) && temp)
                    {
                        lineKeys.Add("LRailFit");
                        lineKeys.Add("RRailFit");
                    }

                    // Redraw each of these lines
                    foreach (string key in lineKeys)
                    {
                        if (LineToolBuffers.ContainsKey(key))
                        {
                            List<object> curVertBuffer = LineToolBuffers[key];

                            if (curVertBuffer.Count >= 4)
                            {
                                SharpGL.VertexBuffers.VertexBufferArray vertexBufferArray = curVertBuffer[0] as SharpGL.VertexBuffers.VertexBufferArray;
                                int vertNum = (int)curVertBuffer[3];

                                vertexBufferArray.Bind(OpenGL);
                                OpenGL.LineWidth(1);
                                // Fitted lines are stored as vertex pairs, and each pair is drawn
                                // as its own segment.
                                OpenGL.DrawArrays(SharpGL.OpenGL.GL_LINES, 0, vertNum);
                                vertexBufferArray.Unbind(OpenGL);
                            }
                        }
                    }

                    // Redraw the chainage points
                    if (DisplayData.TryGetValue(datum, out temp) && temp)
                    {
                        foreach (string key in PointBuffers.Keys)
                        {
                            List<object> curVertBuffer = PointBuffers[key];

                            if (curVertBuffer.Count >= 4)
                            {
                                SharpGL.VertexBuffers.VertexBufferArray vertexBufferArray = curVertBuffer[0] as SharpGL.VertexBuffers.VertexBufferArray;
                                int vertNum = (int)curVertBuffer[3];

                                vertexBufferArray.Bind(OpenGL);
                                OpenGL.PointSize(pointSize);
                                OpenGL.DrawArrays(SharpGL.OpenGL.GL_POINTS, 0, vertNum);
                                vertexBufferArray.Bind(OpenGL);
                            }
                        }
                    }
                    rgbShader.Unbind(OpenGL);

                    // Redraw the more transient features above the terrain and solids
                    rgb2DShader.Bind(OpenGL);
                    rgb2DShader.SetUniformMatrix4(OpenGL, "worldMatrix", WorldMatrix.to_array());
                    // With depth testing off, the overlays all draw on top of the section,
                    // regardless of their Z.
                    OpenGL.Disable(SharpGL.OpenGL.GL_DEPTH_TEST);

                    // Draw the current point
                    if (OneTimeBuffers.ContainsKey("cPoint"))
                    {
                        List<object> curVertBuffer = (List<object>)OneTimeBuffers["cPoint"];
                        if (curVertBuffer.Count >= 4)
                        {
                            SharpGL.VertexBuffers.VertexBufferArray vertexBufferArray = curVertBuffer[0] as SharpGL.VertexBuffers.VertexBufferArray;
                            int vertNum = (int)curVertBuffer[3];

                            vertexBufferArray.Bind(OpenGL);
                            OpenGL.PointSize((float)ApplicationSettings.Section.ClosestPointSize);
                            OpenGL.DrawArrays(SharpGL.OpenGL.GL_POINTS, 0, vertNum);
                            vertexBufferArray.Unbind(OpenGL);
                        }
                    }

                    // Draw the line onscreen being measured, if the distance to measure is being recorded
                    if (LineToolBuffers.ContainsKey("tLine"))
                    {
                        List<object> curVertBuffer = (List<object>)LineToolBuffers["tLine"];
                        if (curVertBuffer.Count >= 4)
                        {
                            SharpGL.VertexBuffers.VertexBufferArray vertexBufferArray = curVertBuffer[0] as SharpGL.VertexBuffers.VertexBufferArray;
                            int vertNum = (int)curVertBuffer[3];

                            vertexBufferArray.Bind(OpenGL);
                            // The measuring line is set to thickness 0.5 when points are added,
                            // which gives a 2.5 pixel line. It is never drawn thinner than 1
                            // pixel.
                            OpenGL.LineWidth((float)Math.Max(TempLine.Thickness * 5, 1));
                            // A polygon closes back to its first point. An open line does not.
                            OpenGL.DrawArrays(TempLine.IsPoly ? SharpGL.OpenGL.GL_LINE_LOOP : SharpGL.OpenGL.GL_LINE_STRIP, 0, vertNum);
                            vertexBufferArray.Unbind(OpenGL);
                        }
                    }

                    // Draw the selected point
                    if (OneTimeBuffers.ContainsKey("selPoint"))
                    {
                        List<object> curVertBuffer = (List<object>)OneTimeBuffers["selPoint"];
                        if (curVertBuffer.Count >= 4)
                        {
                            SharpGL.VertexBuffers.VertexBufferArray vertexBufferArray = curVertBuffer[0] as SharpGL.VertexBuffers.VertexBufferArray;
                            int vertNum = (int)curVertBuffer[3];

                            vertexBufferArray.Bind(OpenGL);
                            OpenGL.LineWidth(1);
                            OpenGL.DrawArrays(SharpGL.OpenGL.GL_LINE_LOOP, 0, vertNum);
                            vertexBufferArray.Unbind(OpenGL);
                        }
                    }

                    // Draw the editor marker
                    if (OneTimeBuffers.ContainsKey("mMarker"))
                    {
                        List<object> curVertBuffer = (List<object>)OneTimeBuffers["mMarker"];
                        if (curVertBuffer.Count >= 4)
                        {
                            SharpGL.VertexBuffers.VertexBufferArray vertexBufferArray = curVertBuffer[0] as SharpGL.VertexBuffers.VertexBufferArray;
                            int vertNum = (int)curVertBuffer[3];

                            vertexBufferArray.Bind(OpenGL);
                            OpenGL.LineWidth(1);
                            OpenGL.DrawArrays(SharpGL.OpenGL.GL_LINES, 0, vertNum);
                            vertexBufferArray.Unbind(OpenGL);
                        }
                    }

                    // Draw the zoom window, only if the window is currently being zoomed
                    if (ShowZoomWindow && OneTimeBuffers.ContainsKey("zoomW"))
                    {
                        List<object> curVertBuffer = (List<object>)OneTimeBuffers["zoomW"];
                        if (curVertBuffer.Count >= 4)
                        {
                            SharpGL.VertexBuffers.VertexBufferArray vertexBufferArray = curVertBuffer[0] as SharpGL.VertexBuffers.VertexBufferArray;
                            int vertNum = (int)curVertBuffer[3];

                            vertexBufferArray.Bind(OpenGL);
                            OpenGL.LineWidth(1);
                            OpenGL.DrawArrays(SharpGL.OpenGL.GL_LINE_LOOP, 0, 4);
                            vertexBufferArray.Unbind(OpenGL);
                        }
                    }

                    rgb2DShader.Unbind(OpenGL);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Zoom the window a set amount and remove the currently selected point as the point may no longer be under the new cursor location
        /// </summary>
        /// <param name="zoom">The amount of zoom to perform</param>
        public override void Zoom(float zoom)
        {
            // The ring's radius is fixed in model units at the zoom in force when the point was
            // picked. After a zoom it would show at the wrong size, so it is dropped.
            Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, "selPoint");
            base.Zoom(zoom);
        }

        /// <summary>
        /// Zoom to the specified part of the window and remove the currently selected point as the point may no longer be under the new cursor location
        /// </summary>
        /// <param name="startX">The X coordinate of the start of the window</param>
        /// <param name="startY">The Y coordinate of the start of the window</param>
        /// <param name="endX">The X coordinate of the end of the window</param>
        /// <param name="endY">The Y coordinate of the end of the window</param>
        public override void ZoomToWindow(float startX, float startY, float endX, float endY)
        {
            Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, "selPoint");
            base.ZoomToWindow(startX, startY, endX, endY);
        }

        /// <summary>
        /// Get the cloud point for the specific screen point
        /// </summary>
        /// <param name="screenX">The X coordinate of the screen point</param>
        /// <param name="screenY">The Y coordinate of the screen point</param>
        /// <returns>The point in cloud space</returns>
        public override CloudPoint GetPointFromScreenPoint(int screenX, int screenY)
        {
            CloudPoint returnPoint = new CloudPoint();
            vec3 newPoint = new vec3(screenX - (float)(w / 2.0), screenY - (float)(h / 2.0), curZoom);
            // World units per pixel. The ortho width runs from projZoomLevel/2 to
            // -projZoomLevel/2, so the total width is -projZoomLevel. For example, projZoomLevel
            // -40 and w 800 give 0.05 units per pixel, so a click 200 pixels right of centre lands
            // 10 units right of the view centre.
            float zoom = -(float)((projZoomLevel) / w);
            double x = newPoint.x * zoom + LastX + (ModelBounds.Min.X + (ModelBounds.Size.X / 2));
            // Screen Y grows downward, so it is negated. The model centre is added back because
            // every vertex is uploaded relative to ModelBounds.Center.
            double y = -(newPoint.y * zoom - LastY) + (ModelBounds.Min.Y + (ModelBounds.Size.Y / 2));

            // Work out the real point of the section for the required distance and offset
            double X = x - CurrentSection.SectionCenter.X;
            double Y = y - CurrentSection.SectionCenter.Y;
            returnPoint.X = (float)(CurrentSection.SectionCenter.X + X);
            returnPoint.Y = (float)(CurrentSection.SectionCenter.Y + Y);
            return returnPoint;
        }

        /// <summary>
        /// Get a ray for the specific screen point
        /// </summary>
        /// <param name="screenX">The X coordinate of the screen point</param>
        /// <param name="screenY">The Y coordinate of the screen point</param>
        /// <returns>The ray through cloud space for this point</returns>
        public override Ray GetRayFromScreenPoint(int screenX, int screenY)
        {
            CloudPoint origin = GetPointFromScreenPoint(screenX, screenY);

            // Work out the local coordinates of the point
            double cutX = 0, cutY = 0;
            // Steps origin.X along the section bearing from the centre to reach the cut point on
            // the section line.
            Trig.PRC(CurrentSection.SectionCenter.X, CurrentSection.SectionCenter.Y, CurrentSection.Bearing, origin.X, ref cutX, ref cutY);
            double X = 0, Y = 0, X1 = 0, Y1 = 0;
            // The ray spans SweepDistance across the section, at right angles to the bearing, half
            // on each side of the cut point. For example, a sweep of 2 runs from 1 unit on one
            // side to 1 unit on the other, at the picked height.
            Trig.PRC(cutX, cutY, CurrentSection.Bearing + (Math.PI * 0.5), ApplicationSettings.Section.SweepDistance / 2.0, ref X, ref Y);
            Trig.PRC(cutX, cutY, CurrentSection.Bearing - (Math.PI * 0.5), ApplicationSettings.Section.SweepDistance / 2.0, ref X1, ref Y1);
            Ray ray = new Ray();
            // The picked height becomes the Z of both ends, so the ray stays level.
            ray.Origin = new Point3D(X, Y, origin.Y);
            ray.End = new Point3D(X1, Y1, origin.Y);
            ray.Direction = ray.End - ray.Origin;
            return ray;
        }

        /// <summary>
        /// Process the mouse event to add a point to the line being measured
        /// </summary>
        /// <param name="e">The mouse event arguments</param>
        /// <param name="key">The key (name) indexing the point being added</param>
        public override void AddLinePoint(MouseEventArgs e, string key)
        {
            double x = 0, y = 0, d = 0;
            byte a = 0, r = 0, g = 0;
            IPointCloudView ipcv = ParentView as IPointCloudView;
            if (ipcv == null)
                return;

            (ParentView as ICrossSection)?.CancelSection();
            ipcv.GetCurrentScene();
            CloudPoint cp = GetPointFromScreenPoint(e.X, e.Y);
            Ray ray = new Ray();
            // A vertical ray through the picked position, spanning the full Z range of the model.
            // Every drawn point lies within that range.
            ray.Origin = new Point3D(cp.X, cp.Y, ModelBounds.Max.Z);
            ray.End = new Point3D(cp.X, cp.Y, ModelBounds.Min.Z);
            ray.Direction = ray.End - ray.Origin;
            if (CurrentSection.FindClosestPointOnRay(ray, ref x, ref y, ref d, ref a, ref r, ref g))
            {
                // Work out the real point of the section for the required distance and offset
                double localX = 0, localY = 0, X = 0, Y = 0;
                Trig.PRC(CurrentSection.SectionCenter.X, CurrentSection.SectionCenter.Y, CurrentSection.Bearing, x, ref localX, ref localY);
                Trig.PRC(localX, localY, CurrentSection.Bearing + (Math.PI * 0.5), d, ref X, ref Y);
                x = X;
                // FindClosestPointOnRay gives y as the height in the section, so it moves into d
                // (the Z of the stored point) before y takes the world northing. After this, x and
                // y are world coordinates and d is the height.
                d = y;
                y = Y;
                ipcv.UpdateCurrentPoint(x, y, d, a, r, g);

                // Start a new line, or restart it once it already holds two points
                if (TempLine == null)
                {
                    TempLine = new Line();
                }
                // A third click starts a fresh line, so TempLine never holds more than two points.
                if (TempLine.Points.Count >= 2)
                {
                    TempLine.Points = new List<Point3D>();
                }
                TempLine.Points.Add(new Point3D(x, y, d));

                float[] vertices = new float[TempLine.Points.Count * 3];
                float[] colours = new float[TempLine.Points.Count * 3];

                // Start from the model centre and move vertically and out based on the points of the line
                Point3D centre = ModelBounds.Center;
                double midPointX = centre.X, midPointY = centre.Y;
                TempLine.Thickness = 0.5;
                TempLine.Color = Color.Black;

                // Work out the local coordinates of each point
                for (int i = 0; i < TempLine.Points.Count; i++)
                {
                    int index = i * 3;
                    Point3D p = TempLine.Points[i];
                    Trig.DistanceAndOffsetFromLine(CurrentSection.SectionCenter.X, CurrentSection.SectionCenter.Y, CurrentSection.Bearing, p.X, p.Y, ref localX, ref localY);
                    // Points are stored in world coordinates. Here they are turned back into
                    // section offset and height, then shifted by the model centre to match the
                    // other vertices.
                    vertices[index] = (float)(localX - midPointX);
                    vertices[index + 1] = (float)(p.Z - midPointY);
                    // Drawn at the top of the model's Z range, the same plane as the other
                    // overlays.
                    vertices[index + 2] = (float)(ModelBounds.Max.Z);
                    colours[index] = TempLine.Color.R / 255.0f;
                    colours[index + 1] = TempLine.Color.G / 255.0f;
                    colours[index + 2] = TempLine.Color.B / 255.0f;

                    // Update the line buffers
                    Program.MainForm.LoadBufferToDictionary(this, LineToolBuffers, key, vertices, colours);
                }
            }
        }

        /// <summary>
        /// Process the mouse move event to add a rubber band point to the line being measured
        /// </summary>
        /// <param name="e">The mouse event arguments</param>
        /// <param name="key">The key (name) indexing the point being added</param>
        public override void AddLineRubberBand(MouseEventArgs e, string key)
        {
            if (TempLine == null)
            {
                return;
            }
            // A rubber band is drawn only while exactly one point is committed, running from that
            // point to the cursor.
            if (TempLine.Points.Count != 1)
            {
                return;
            }
            // One vertex for the committed point and one for the cursor.
            int pointCount = TempLine.Points.Count + 1;
            float[] vertices = new float[pointCount * 3];
            float[] colours = new float[pointCount * 3];

            // Start from the model centre and move vertically and out based on the point to be added
            Point3D centre = ModelBounds.Center;
            double midPointX = centre.X, midPointY = centre.Y;
            float r = TempLine.Color.R / 255.0f, g = TempLine.Color.G / 255.0f, b = TempLine.Color.B / 255.0f;

            // Work out the local coordinates of each point
            double localX = 0, localY = 0;
            for (int i = 0; i < TempLine.Points.Count; i++)
            {
                Point3D p = TempLine.Points[i];
                Trig.DistanceAndOffsetFromLine(CurrentSection.SectionCenter.X, CurrentSection.SectionCenter.Y, CurrentSection.Bearing, p.X, p.Y, ref localX, ref localY);
                vertices[0] = (float)(localX - midPointX);
                vertices[1] = (float)(p.Z - midPointY);
                vertices[2] = (float)(ModelBounds.Max.Z);
                colours[0] = TempLine.Color.R / 255.0f;
                colours[1] = TempLine.Color.G / 255.0f;
                colours[2] = TempLine.Color.B / 255.0f;
            }

            // Add points between the next/rubber band point and any other points
            int index = (pointCount - 1) * 3;
            CloudPoint cp = GetPointFromScreenPoint(e.X, e.Y);
            // The cursor point is already in section view coordinates, so it only needs the
            // model-centre shift.
            vertices[index] = (float)(cp.X - midPointX);
            vertices[index + 1] = (float)(cp.Y - midPointY);
            vertices[index + 2] = (float)(ModelBounds.Max.Z);
            colours[index] = r;
            colours[index + 1] = g;
            colours[index + 2] = b;

            // Work out the extents of the rubber band point
            double othX = 0, othY = 0, bearing = 0, distance = 0;

            // Work out the local coordinates of the mouse point
            Trig.PRC(CurrentSection.SectionCenter.X, CurrentSection.SectionCenter.Y, CurrentSection.Bearing, cp.X, ref othX, ref othY);

            // Work out the bearing and distance from the first point to the mouse point
            Trig.RPC(TempLine.Points[0].X, TempLine.Points[0].Y, othX, othY, ref bearing, ref distance);
            (ParentView as IPointCloudView)?.UpdateBearingDistance(Conversions.GetBrgFromFormat(ApplicationSettings.Window.BrgFormat, bearing), distance);

            // Update the line buffers
            Program.MainForm.LoadBufferToDictionary(this, LineToolBuffers, key, vertices, colours);
            // Redraws straight away so the band follows the mouse.
            Invalidate();
        }

        /// <summary>
        /// Select the section point closest to the mouse position and mark it with a circle
        /// </summary>
        /// <param name="e">The mouse event arguments</param>
        /// <param name="showPopup">Whether to show a popup for the selected point</param>
        public override void SelectPoint(MouseEventArgs e, bool showPopup = false)
        {
            double x = 0, y = 0, d = 0;
            byte a = 0, r = 0, g = 0;
            int pointIndex = 0;
            IPointCloudView ipcv = ParentView as IPointCloudView;
            if (ipcv != null)
            {
                (ParentView as ICrossSection)?.CancelSection();
                // Point picking applies only to cross-section scenes.
                if (CurrentSection != null && Type == SceneType.CROSSSECTION)
                {
                    CloudPoint cp = GetPointFromScreenPoint(e.X, e.Y);
                    Ray ray = new Ray();
                    ray.Origin = new Point3D(cp.X, cp.Y, ModelBounds.Max.Z);
                    ray.End = new Point3D(cp.X, cp.Y, ModelBounds.Min.Z);
                    ray.Direction = ray.End - ray.Origin;
                    if (CurrentSection.FindClosestPointOnRay(ray, ref x, ref y, ref d, ref a, ref r, ref g, ref pointIndex))
                    {
                        (ParentView as ICrossSection)?.SectionView?.SelectPointInGrid(pointIndex);

                        // Build a circle around the selected point with a fixed size on screen
                        int vertIndex = 0;
                        // 60 circle points times 3 floats each.
                        float[] vertices = new float[180];
                        float[] colours = new float[180];
                        float z = (float)ModelBounds.Max.Z;
                        // Pixels per model unit, measured at the start zoom and scaled by how far
                        // the view has zoomed since. For example, 800x600 over a 40x20 section
                        // gives min(20, 30) = 20. Zooming in to half of StartZoom doubles that to
                        // 40.
                        double scale = Math.Min(Width / ModelBounds.Size.X, Height / ModelBounds.Size.Y) / (projZoomLevel / StartZoom);
                        // Converts a fixed 14 pixel radius into model units, so the ring looks the
                        // same size at any zoom. At 40 pixels per unit the radius is 0.35 units.
                        double radius = 14.0 / scale;
                        // The circle is centred on the picked point, relative to the model centre
                        // like every other vertex.
                        foreach (Point2D p in Geometry.GenerateCircle(x - ModelBounds.Center.X, y - ModelBounds.Center.Y, radius, 60))
                        {
                            vertices[vertIndex++] = (float)p.X;
                            vertices[vertIndex++] = (float)p.Y;
                            vertices[vertIndex++] = z;
                        }
                        Program.MainForm.UpdateBufferInDictionary(this, OneTimeBuffers, "selPoint", vertices, true, colours, true, false);
                        Invalidate();

                        // Work out the real point of the section for the required distance and offset
                        double localX = 0, localY = 0, X = 0, Y = 0;
                        // Converts the section distance and offset back to world X and Y, using
                        // the same swap as in AddLinePoint.
                        Trig.PRC(CurrentSection.SectionCenter.X, CurrentSection.SectionCenter.Y, CurrentSection.Bearing, x, ref localX, ref localY);
                        Trig.PRC(localX, localY, CurrentSection.Bearing + (Math.PI * 0.5), d, ref X, ref Y);
                        x = X;
                        d = y;
                        y = Y;
                        // A right click is passed on so the view can treat it differently.
                        ipcv.UpdateCurrentPoint(x, y, d, a, r, g, false, "", e.Button == MouseButtons.Right);
                        return;
                    }
                }
            }

            // No point found, so remove any selection marker
            Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, "selPoint");
            Invalidate();
        }
    }
}
