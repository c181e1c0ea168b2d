/*
 * Fills the display settings dialog's page tree and controls, and handles its buttons, navigation
 * and tunnel previews. The node builders put nodes in treeViewPages whose Tag is a tab page Name,
 * so selecting a node switches tabControlSettings to that page and rebuilds the window title. The
 * setup methods copy values from settings objects into controls. The Reset button reruns them with
 * default settings, and OK validates and saves according to settingsMode. Some tunnel state is
 * held in form fields rather than controls: shading type and colour, and the shape centre and
 * angle. The paint handlers and child dialogs read and update those fields. The tree must be built
 * before SetupAllSettings runs, because that method restores the last opened page by looking up a
 * node Name.
 */
using BELMETO;
using BELRORO.Services;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BELRORO.Forms
{
    public partial class DefaultDisplaySettings : Form, ISetup
    {

        /// <summary>
        /// Builds the grouped tree used when every page is shown: general, alignment, point cloud,
        /// tunnel (only when Program.GetTunnel() is true) and section. Each group node's Tag
        /// repeats its first child's Tag, so clicking a heading opens the same tab page as its
        /// first child. The Name values are the keys that SetupAllSettings passes to Nodes.Find to
        /// reopen window.LastOptionsNode.
        /// </summary>
        private void SetupAllNodes()
        {
            // Clearing first also means a repeated call rebuilds the tree rather than adding a
            // second copy of each group.
            treeViewPages.Nodes.Clear(); // Clear the nodes before anything added

            // Setup general node
            treeViewPages.Nodes.Add(new TreeNode(Program.Language["MN_GENERAL"],
                                                 new TreeNode[]
                                                 {
                                                    new TreeNode(displayPage.Text)
                                                    {
                                                        // Tag holds the tab page Name that
                                                        // treeViewPages_AfterSelect looks up in
                                                        // tabControlSettings.TabPages, while Name is the
                                                        // node key matched against the stored last options
                                                        // node.
                                                        Tag = displayPage.Name,
                                                        Name = "generalDisplay",
                                                    },
                                                    new TreeNode(visualIndicatorPage.Text)
                                                    {
                                                        Tag = visualIndicatorPage.Name,
                                                        Name = "generalVisualIndicator",
                                                    }

                                                 })
            {
                // The heading shares its first child's page, so selecting "general" and
                // "generalDisplay" shows the same tab.
                Tag = displayPage.Name,
                Name = "general",
            });


            // Setup the alignment section
            treeViewPages.Nodes.Add(new TreeNode(Program.Language["DS_0040"],
                                               new TreeNode[]
                                               {
                                                    new TreeNode(stringGraphicsPage.Text)
                                                    {
                                                        // The alignment group has a single child, and both
                                                        // point at the string graphics page.
                                                        Tag = stringGraphicsPage.Name,
                                                        Name = "alignmentStringGraphics",
                                                    }
                                               })
            {
                Tag = stringGraphicsPage.Name,
                Name = "alignment",
            });


            // Setup the Point Cloud section
            treeViewPages.Nodes.Add(new TreeNode(Program.Language["MW_0042"],
                                               new TreeNode[]
                                               {
                                                    new TreeNode(pointCloudPage.Text)
                                                    {
                                                        // The point cloud heading and its first child both
                                                        // open pointCloudPage; the other four children each
                                                        // open their own page.
                                                        Tag = pointCloudPage.Name,
                                                        Name = "pointCloudDisplay",
                                                    },
                                                    new TreeNode (intensityPage.Text)
                                                    {
                                                        Tag = intensityPage.Name,
                                                        Name = "generalIntensity",
                                                    },
                                                    new TreeNode (linePage.Text)
                                                    {
                                                        Tag = linePage.Name,
                                                        Name = "pointCloudLines"
                                                    },
                                                    new TreeNode (pointPage.Text)
                                                    {
                                                        Tag = pointPage.Name,
                                                        Name = "pointCloudPoints"
                                                    },
                                                    new TreeNode(driveThroughPage.Text)
                                                    {
                                                        Tag = driveThroughPage.Name,
                                                        Name = "pointCloudDriveThrough"
                                                    }
                                               })
            {
                Tag = pointCloudPage.Name,
                Name = "pointCloud",
            });

            // When tunnel support is off, the tunnel group is skipped entirely, so names such as
            // "tunnelBestFit" cannot be found later.
            if (Program.GetTunnel())
            {
                // Setup the tunnel section
                if (parentView != null && parentView.Geometry != null && parentView.Geometry.ShapeControl != null)
                {
                    // The shape control page is listed only when parentView has a Geometry with a
                    // ShapeControl; the same three-part check is repeated in SetupTunnelNodes and
                    // SetupTunnelSettings.
                    treeViewPages.Nodes.Add(new TreeNode(Program.Language["DS_0042"],
                                                new TreeNode[]
                                                {
                                                    new TreeNode(shapeControlPage.Text)
                                                    {
                                                        Tag =  shapeControlPage.Name,
                                                        Name = "tunnelShapeControl"
                                                    },
                                                    new TreeNode(bestFitPage.Text)
                                                    {
                                                        Tag = bestFitPage.Name,
                                                        Name = "tunnelBestFit"
                                                    },
                                                    new TreeNode(overUnderbreakPage.Text)
                                                    {
                                                        Tag = overUnderbreakPage.Name,
                                                        Name = "tunnelOverUnderBreak"
                                                    },
                                                    new TreeNode(shapeDisplayPage.Text)
                                                    {
                                                        Tag = shapeDisplayPage.Name,
                                                        Name = "tunnelShapeDisplay"
                                                    }
                                                })
                    {
                        // With a ShapeControl present, the tunnel heading opens the shape control
                        // page, its first child.
                        Tag = shapeControlPage.Name,
                        Name = "tunnel",
                    });
                }
                else
                {
                    // Without a ShapeControl, the group starts at best fit instead.
                    treeViewPages.Nodes.Add(new TreeNode(Program.Language["DS_0042"],
                                                new TreeNode[]
                                                {
                                                    new TreeNode(bestFitPage.Text)
                                                    {
                                                        Tag = bestFitPage.Name,
                                                        Name = "tunnelBestFit",
                                                    },
                                                    new TreeNode(overUnderbreakPage.Text)
                                                    {
                                                        Tag = overUnderbreakPage.Name,
                                                        Name = "tunnelOverUnderBreak"
                                                    },
                                                    new TreeNode(shapeDisplayPage.Text)
                                                    {
                                                        Tag = shapeDisplayPage.Name,
                                                        Name = "tunnelShapeDisplay"
                                                    }
                                                })
                    {
                        // The heading Tag moves to bestFitPage, so clicking the heading still
                        // opens the group's first child.
                        Tag = bestFitPage.Name,
                        Name = "tunnel",
                    });
                }
            }

            

            // Setup the section page
            treeViewPages.Nodes.Add(new TreeNode(Program.Language["TT_0022"],
                                            new TreeNode[]
                                            {
                                                new TreeNode(sectionBoundsPage.Text)
                                                {
                                                    // The section group is always added last, after the
                                                    // optional tunnel group.
                                                    Tag = sectionBoundsPage.Name,
                                                    Name = "sectionBounds",
                                                },
                                                new TreeNode(sectionDisplayPage.Text)
                                                {
                                                    Tag = sectionDisplayPage.Name,
                                                    Name = "sectionDisplay",
                                                },
                                                new TreeNode(sectionPointsPage.Text)
                                                {
                                                    Tag = sectionPointsPage.Name,
                                                    Name = "sectionPoints",
                                                }

                                            })
            {
                Tag = sectionBoundsPage.Name,
                Name = "section",
            });

           

        }

        /// <summary>
        /// Builds a flat, ungrouped list of tunnel pages for the tunnel-only mode, then selects the
        /// first one.
        /// </summary>
        private void SetupTunnelNodes()
        {
            // With tunnel support off, the method returns before clearing, so the tree and its
            // selection are left exactly as they were.
            if (!Program.GetTunnel())
            {
                return;
            }

            // Nodes are top-level here, so e.Node.Parent is null for each of them in AfterSelect.
            treeViewPages.Nodes.Clear(); // Clear the nodes before anything added

            // Setup the tunnel section page
            if (parentView != null && parentView.Geometry != null && parentView.Geometry.ShapeControl != null)
            {
                // The same three-part check as elsewhere decides whether the shape control page
                // heads the list; without it, Nodes[0] is best fit.
                treeViewPages.Nodes.Add(new TreeNode(shapeControlPage.Text)
                {
                    Tag = shapeControlPage.Name,
                    Name = "tunnelShapeControl",
                });
            }
            treeViewPages.Nodes.Add(new TreeNode(bestFitPage.Text)
            {
                Tag = bestFitPage.Name,
                Name = "tunnelBestFit",
            });
            treeViewPages.Nodes.Add(new TreeNode(overUnderbreakPage.Text)
            {
                Tag = overUnderbreakPage.Name,
                Name = "tunnelOverUnderBreak",
            });
            treeViewPages.Nodes.Add(new TreeNode(shapeDisplayPage.Text)
            {
                Tag = shapeDisplayPage.Name,
                Name = "tunnelShapeDisplay",
            });

            // Setting SelectedNode raises AfterSelect, which switches the tab and sets the title.
            // A non-null selection also makes SetupAllSettings leave the page choice alone.
            treeViewPages.SelectedNode = treeViewPages.Nodes[0];
        }

        /// <summary>
        /// Builds the flat section-only list of three pages and selects the first, mirroring
        /// SetupTunnelNodes but without any tunnel condition.
        /// </summary>
        private void SetupSectionNodes()
        {
            treeViewPages.Nodes.Clear(); // Clear the nodes before anything added

            // Setup the section page
            treeViewPages.Nodes.Add(new TreeNode(sectionBoundsPage.Text)
            {
                Tag = sectionBoundsPage.Name,
                Name = "sectionBounds"
            });
            treeViewPages.Nodes.Add(new TreeNode(sectionDisplayPage.Text)
            {
                Tag = sectionDisplayPage.Name,
                Name = "sectionDisplay"
            });
            treeViewPages.Nodes.Add(new TreeNode(sectionPointsPage.Text)
            {
                Tag = sectionPointsPage.Name,
                Name = "sectionPoints"
            });

            // The list always has three nodes, so Nodes[0] exists here and is the bounds page.
            treeViewPages.SelectedNode = treeViewPages.Nodes[0];
        }

        /// <summary>
        /// Copies window, point cloud, line, point, section and tunnel settings into the dialog's
        /// controls, then picks a starting page if none is selected. buttonReset_Click calls it
        /// with default settings objects. Numeric and combo assignments follow WinForms rules: a
        /// NumericUpDown value outside Minimum..Maximum, or a SelectedIndex outside the item list,
        /// throws.
        /// </summary>
        private void SetupAllSettings(BELRORO.Settings.WindowSettings window, 
            BELRORO.Settings.PointCloudSettings pointCloud,
            BELMETO.Settings.TunnelSettings tunnel,
            BELRORO.Settings.LineSettings line,
            BELRORO.Settings.PointSettings point, 
            BELRORO.Settings.SectionSettings section)
        {


            // Set General Settings
            numericDecimal.Value = window.DecimalPlaces;
            // Theme is stored as an index into comboTheme's items, so the stored number must match
            // the list order.
            comboTheme.SelectedIndex = window.Theme;

            // Set Language Settings
            comboLanguage.Items.Clear();
            // "Default" is always the first entry, and it is the fallback selection when the
            // stored language is not listed.
            comboLanguage.Items.Add("Default");
            // The language folder is searched only when SupportPath is set and the folder exists;
            // otherwise the list holds just "Default".
            if (window.SupportPath != null && System.IO.Directory.Exists(window.SupportPath + "//BELRORO//Languages"))
            {
                foreach (string file in System.IO.Directory.GetFiles(window.SupportPath + "//BELRORO//Languages"))
                {
                    // Only .ini files become entries, added by name without extension; for example
                    // "Spanish.ini" becomes "Spanish", while "Default.ini" is skipped so "Default"
                    // appears once.
                    if (file.EndsWith(".ini"))
                    {
                        string filename = System.IO.Path.GetFileNameWithoutExtension(file);
                        if (filename != "Default")
                        {
                            comboLanguage.Items.Add(System.IO.Path.GetFileNameWithoutExtension(filename));
                        }
                    }
                }
            }

            // Contains uses string equality, so the stored LanguageFile must match an entry
            // exactly, including case, to be reselected.
            if (comboLanguage.Items.Contains(window.LanguageFile))
            {
                comboLanguage.SelectedItem = window.LanguageFile;
            }
            else
            {
                comboLanguage.SelectedItem = "Default";
            }


            // Page 2
            picture2DIndicatorColor.BackColor = pointCloud.Indicator2DColor;
            // NumericUpDown.Value is a decimal, hence the cast from the settings value.
            numeric2DIndicatorLineWidth.Value = (decimal)pointCloud.Indicator2DLineWidth;
            checkShowAxis.Checked = pointCloud.ShowIndicatorAxis;

            // Page 3
            picture3DIndicatorColor.BackColor = pointCloud.Indicator3DColor;
            // The stored opacity is cast to int and used as an index, so its numbering must line
            // up with the combo's item order.
            combo3DIndicatorOpacity.SelectedIndex = (int)pointCloud.Indicator3DOpacity;
            // Text entries hold the value as plain text, so no range is enforced when the value is
            // shown.
            entryIndicator3DSize.Text = pointCloud.Indicator3DSize.ToString();
            

            // Intensity colours
            intensityColors = pointCloud.IntensityColors.ToList();

            entryMinimumIntensity.Text = pointCloud.IntensityConverter.MinIntensity.ToString();
            entryMaximumIntensity.Text = pointCloud.IntensityConverter.MaxIntensity.ToString();
            // OutOfRangeMode is stored as the combo index directly.
            comboOutOfRange.SelectedIndex = pointCloud.IntensityConverter.OutOfRangeMode;

            // NumColors is used as a list position, not converted from a count.
            comboNumColors.SelectedIndex = pointCloud.NumColors;


            // str graphics
            pictureStringColor.BackColor = pointCloud.StringColor;
            numericStringThickness.Value = (decimal)pointCloud.StringThickness;

            // Point cloud graphics (Pg 5)
            numericOriPointSize.Value = (decimal)pointCloud.OriPointSize;
            // The colour mode is cast to int to select the matching combo entry; the same applies
            // to the selection colour below.
            comboOriPointColor.SelectedIndex = (int)(pointCloud.OriPointColor);
            pictureOriBackgroundColor.BackColor = pointCloud.OriBackgroundColor;
            numericSelPointSize.Value = (decimal)pointCloud.SelPointSize;
            comboSelPointColor.SelectedIndex = (int)(pointCloud.SelPointColor);
            pictureSelBackgroundColor.BackColor = pointCloud.SelBackgroundColor;

            // The boolean maps onto two combo entries: true selects index 1, false selects index
            // 0.
            if(window.SnapToUserData) comboSnapPointTo.SelectedIndex = 1;
            else comboSnapPointTo.SelectedIndex = 0;


            // Line Point Colors
            checkShowLinePoints.Checked = line.ShowPoints;
            checkUseLineColor.Checked = line.UseLineColor;
            pictureLinePointColor.BackColor = line.PointColor;
            numericLinePointSize.Value = (decimal)line.PointSize;

            // Point Colors
            checkUseFeatureColor.Checked = point.UseFeatureColor;
            picturePointColor.BackColor = point.PointColor;
            numericPointSize.Value = (decimal)point.PointSize;

            

            // Drive through
            entryHorizontalOffset.Text = pointCloud.DriveThroughHorizontalOffset.ToString();
            entryVerticalOffset.Text = pointCloud.DriveThroughVerticalOffset.ToString();
            entryChainageStepSize.Text = pointCloud.ChainageStepSize.ToString();

            // Init Section tab
            SetupSectionSettings(section);

            // Init Tunnel tab
            SetupTunnelSettings(tunnel);

            // A page is chosen only when nothing is selected. A selection made by
            // SetupTunnelNodes, SetupSectionNodes or an earlier call, such as the page the user is
            // on when pressing Reset, is kept.
            if (treeViewPages.SelectedNode == null)
            {
                // Determine if we should open the last option node
                if (window.LastOptionsNode == null)
                {
                    // With no remembered node, the first group is opened; this needs the tree to
                    // have been built with at least one node.
                    treeViewPages.SelectedNode = treeViewPages.Nodes[0];
                }
                else
                {
                    // Find with searchAllChildren true matches node Name keys at any depth; for
                    // example "pointCloudLines" finds the child inside the point cloud group, and
                    // the first match is used.
                    TreeNode[] nodes = treeViewPages.Nodes.Find(window.LastOptionsNode, true);
                    if (nodes != null && nodes.Length > 0)
                    {
                        TreeNode node = nodes[0];
                        // The parent group is expanded so the restored child is visible when
                        // selected.
                        if (node.Parent != null) node.Parent.Expand();
                        treeViewPages.SelectedNode = node;
                    }
                    else
                    {
                        // A remembered name that is not in the current tree falls back to the
                        // first node, for example "tunnelShapeControl" when no ShapeControl
                        // exists.
                        treeViewPages.SelectedNode = treeViewPages.Nodes[0];
                    }
                }
            }
        }

        /// <summary>
        /// Copies section settings into the section pages' controls; it is shared by the full setup
        /// and by Reset in section mode.
        /// </summary>
        private void SetupSectionSettings(BELRORO.Settings.SectionSettings section)
        {
            // Section properties
            checkPerpToLine.Checked = section.UsePerpendicularSection;
            checkLockToAlignment.Checked = section.LockToAlignment;

            entrySectionLength.Text = section.Length.ToString();
            entrySectionSweepDistance.Text = section.SweepDistance.ToString();
            // The bearing goes into a NumericUpDown, so it must lie within that control's range;
            // the other section values here are shown as free text.
            numericSectionBearing.Value = (decimal)section.Bearing;

            entryLengthIncrement.Text = section.LengthIncrement.ToString();
            entrySweepIncrement.Text = section.SweepIncrement.ToString();
            entryBearingIncrement.Text = section.BearingIncrement.ToString();

            // VtSweepDistance has its own entry, separate from the sweep distance above.
            entrySectionVtSweepDistance.Text = section.VtSweepDistance.ToString();

            // Section Graphics display
            checkSectionShowBounds.Checked = section.ShowBounds;
            checkShowDirectionArrow.Checked = section.ShowDirectionArrow;
            pictureSectionBackgroundColor.BackColor = section.BackgroundColor;
            checkSectionShowPlotArea.Checked = section.ShowPlotArea;
            // Point sizes use decimal NumericUpDown controls, hence the casts.
            numericSectionPointSize.Value = (decimal)section.PointSize;
            checkSectionPointsUseOriginalColor.Checked = section.UsePointColor;
            pictureSectionPointColor.BackColor = section.PointColor;
            checkShowSectionClosestPoint.Checked = section.ShowClosest;
            numericSectionClosestPointSize.Value = (decimal)section.ClosestPointSize;
            checkSectionClosestPointUseColor.Checked = section.UseClosestPointColor;
            pictureSectionClosestPointColor.BackColor = section.ClosestPointColor;

        }

        /// <summary>
        /// Copies tunnel settings into the tunnel pages and does nothing when tunnel support is
        /// off. When a ShapeControl exists, it also loads the shapes, copies the centre, angle and
        /// layer into form fields, and fills the shape lists and the shape control grid from its
        /// items.
        /// </summary>
        private void SetupTunnelSettings(BELMETO.Settings.TunnelSettings tunnel) 
        {

            if (!Program.GetTunnel())
            {
                return;
            }

            // IsSingleShape chooses which radio button starts checked; the matching group box is
            // shown further down, but only when a ShapeControl exists.
            if (tunnel.IsSingleShape)
            {
                radioSingleShape.Checked = true;
            }
            else
            {
                radioMultipleShapes.Checked = true;
            }

            if (parentView != null && parentView.Geometry != null && parentView.Geometry.ShapeControl != null)
            {
                BELMETO.Models.ShapeControl shapeControl = parentView.Geometry.ShapeControl;

                // Shapes are loaded from a Pictures folder under the current project's path and
                // name, using the tunnel gauge setting, before the Shapes keys are read below.
                shapeControl.SetupShapes(Program.ProjectController.CurrentProject.ProjectPath + @"\"+ Program.ProjectController.CurrentProject.Name + @"/Pictures/", ApplicationSettings.Tunnel.Gauge);
                // The fields x, y and sweepAngle hold working values that
                // buttonControlParams_Click compares against to decide whether RedrawShape is set.
                x = shapeControl.X;
                y = shapeControl.Y;
                sweepAngle = shapeControl.Angle;
                layerName = shapeControl.LayerName;               

                // Setup the control tab
                colDesign.Items.Clear();
                colDynamic.Items.Clear();
                colMorph.Items.Clear();
                comboDesignShape.Items.Clear();
                comboDynamicProfile.Items.Clear();

                // Add the boolean options
                colMorph.Items.Add(Program.Language["MB_YES"]);
                // The morph column offers only the localized yes and no texts, and each row's
                // MorphShape is shown as one of them.
                colMorph.Items.Add(Program.Language["MB_NO"]);

                // Add the empty shape
                colDesign.Items.Add(Program.Language["MW_0056"]);
                colDynamic.Items.Add(Program.Language["MW_0056"]);
                comboDesignShape.Items.Add(Program.Language["MW_0056"]);
                comboDynamicProfile.Items.Add(Program.Language["MW_0056"]);

                // Each shape key is added to all four lists in the same order, so a given shape
                // has the same index in each.
                foreach (string item in shapeControl.Shapes.Keys)
                {
                    colDesign.Items.Add(item);
                    colDynamic.Items.Add(item);
                    comboDesignShape.Items.Add(item);
                    comboDynamicProfile.Items.Add(item);
                }

                // Grid rows are rebuilt from scratch, one per ShapeItems entry.
                dataGridShapeControl.Rows.Clear();
                // Display items to the table
                foreach (BELMETO.Models.ShapeControlItem shapeControlItem in shapeControl.ShapeItems)
                {
                    string chainage = "";
                    string design = Program.Language["MW_0056"];
                    string dyprofile = Program.Language["MW_0056"];

                    // A chainage of 1e+20 is shown as an empty cell; any other value is shown
                    // through ToString, so 125.5 becomes "125.5".
                    if (shapeControlItem.Chainage != 1e+20)
                    {
                        chainage = shapeControlItem.Chainage.ToString();
                    }
                    // A design of "None" keeps the placeholder text; any other name is shown as it
                    // is stored.
                    if (shapeControlItem.Design != "None")
                    {
                        design = shapeControlItem.Design;
                    }
                    if (shapeControlItem.DynamicProfile != "None")
                    {
                        dyprofile = shapeControlItem.DynamicProfile;
                    }


                    // The values are passed in column order: chainage, design, dynamic profile,
                    // then morph.
                    dataGridShapeControl.Rows.Add(
                        chainage,
                        design,
                        dyprofile,
                        shapeControlItem.MorphShape ? Program.Language["MB_YES"] : Program.Language["MB_NO"]
                        );

                }

                // Set the item for combo list boxes
                if (shapeControl.ShapeItems.Count <= 0)
                {
                    // With no items, both combos show the placeholder at index 0.
                    comboDesignShape.SelectedIndex = 0;
                    comboDynamicProfile.SelectedIndex = 0;
                    
                }
                else
                {
                    // The two combos reflect only the first shape item; later items appear only in
                    // the grid.
                    BELMETO.Models.ShapeControlItem firstItem = shapeControl.ShapeItems.First();
                   

                    string design_shape = Program.Language["MW_0056"];
                    string dynamic_profile = Program.Language["MW_0056"];

                    

                    // The name is used only if it is not "None" and is one of the loaded shapes,
                    // so IndexOf below always finds an entry instead of returning -1.
                    if (firstItem.Design != "None" && comboDesignShape.Items.Contains(firstItem.Design)) 
                        design_shape = firstItem.Design;

                    if (firstItem.DynamicProfile != "None" && comboDynamicProfile.Items.Contains(firstItem.DynamicProfile))
                        dynamic_profile = firstItem.DynamicProfile;


                    comboDesignShape.SelectedIndex = comboDesignShape.Items.IndexOf(design_shape);
                    comboDynamicProfile.SelectedIndex = comboDynamicProfile.Items.IndexOf(dynamic_profile);
                }

                // Only one of the two groups is visible at a time, following whichever radio
                // button was checked above.
                if (radioSingleShape.Checked)
                {
                    groupSingleShape.Visible = true;
                    groupMultipleShapes.Visible = false;
                }
                else if (radioMultipleShapes.Checked)
                {
                    groupMultipleShapes.Visible = true;
                    groupSingleShape.Visible = false;
                }
            }

            // Display tab
            checkHoldVertical.Checked = tunnel.HoldVerticalAlignment;            
            // An excluded clearance of 1e+20 is shown as an empty entry, mirroring the chainage
            // handling in the grid.
            entryExcludeClearances.Text = (tunnel.ExcludeClearences == 1e+20) ? "" : tunnel.ExcludeClearences.ToString();
            // The best fit method is stored as the combo index.
            comboBestFitMethod.SelectedIndex = tunnel.BestFitMethod;
            entryTolerance.Text = tunnel.Tolerance.ToString();
            pictureWithinTolerance.BackColor = tunnel.WithinTolerance;
            pictureOutOfTolerance.BackColor = tunnel.OutOfTolerance;
            checkApplyCurveFitting.Checked = tunnel.ApplyCurveFitting;
            entryStepSizeCalculation.Text = tunnel.StepSize.ToString();

            // Overbreak tab
            checkDisplayOverbreak.Checked = tunnel.DisplayOverbreak;
            // Shading type and colour are kept in fields rather than controls; the panel paint
            // handlers draw from them, and the shading dialogs replace them.
            overbreakType = tunnel.OverbreakShadingType;
            overbreakColor = tunnel.OverbreakShadingColor;

            // Underbreak tab
            checkDisplayUnderbreak.Checked = tunnel.DisplayUnderbreak;
            underbreakType = tunnel.UnderbreakShadingType;
            underbreakColor = tunnel.UnderbreakShadingColor;

            // Invalidating both panels repaints their previews with the shading values just
            // loaded.
            panelUnderbreakShading.Invalidate();
            panelOverbreakShading.Invalidate();

            // Display settings tab
            pictureShapeColor.BackColor = tunnel.ShapeColor;
            // Shape opacity is cast to int and used as the combo index, like the 3D indicator
            // opacity.
            comboShapeOpacity.SelectedIndex = (int)tunnel.ShapeOpacity;
            pictureRailColor.BackColor = tunnel.RailColor;
            pictureIntervalColor.BackColor = tunnel.IntervalColor;
            checkShowRails.Checked = tunnel.ShowRails;
            checkShowInterval.Checked = tunnel.ShowIntervals;
            entryChainageInterval.Text = tunnel.ChainageInterval.ToString();
        }

        /// <summary>
        /// Gives focus to the page tree once the form is on screen, so arrow keys go straight to
        /// treeViewPages_KeyDown.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            treeViewPages.Focus();
        }


        #region Buttons
        /// <summary>
        /// Validates and saves only the settings that belong to the current mode. When validation
        /// fails, DialogResult is not set, so the modal dialog stays open for correction. Any other
        /// mode closes with OK without validating or saving.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            switch (settingsMode)
            {
                case Services.SettingsMode.All:
                    if(ValidateAllSettings())
                    {
                        SaveAllSettings();
                        DialogResult = DialogResult.OK;
                    }
                    break;

                case Services.SettingsMode.Tunnel:
                    if(ValidateTunnelSettings())
                    {
                        SaveTunnelSettings();
                        DialogResult = DialogResult.OK;
                    }
                    break;

                case Services.SettingsMode.Section:
                    if(ValidateSectionSettings())
                    {
                        SaveSectionSettings();
                        DialogResult = DialogResult.OK;
                    }
                    break;

                default:
                    DialogResult = DialogResult.OK;
                    break;
            }




        }

        /// <summary>
        /// Cancel sets the result and closes, so no save method runs and the settings objects keep
        /// their values.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;

            Close();
        }

        /// <summary>
        /// One click handler shared by the colour picture boxes: each box's BackColor holds its
        /// colour setting, so picking a colour just replaces that BackColor.
        /// </summary>
        private void pictureBoxColor_Click(object sender, EventArgs e)
        {
            // Check that the control is a picture box.
            if (!(sender is PictureBox picture))
            {
                return;
            }

            // The dialog opens with the box's current colour preselected; choosing Cancel leaves
            // the colour unchanged.
            ColorDialog colorDialog = new ColorDialog { Color = picture.BackColor };

            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                picture.BackColor = colorDialog.Color;
            }

        }

        /// <summary>
        /// After a yes/no confirmation, reloads the controls for the current mode from fresh
        /// default settings objects. Nothing is saved until OK. Because a node is already selected,
        /// the current page stays open. Other modes do nothing.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            
            if(BELMETOMessageBox.Show(Program.Language["MB_0155"], Program.Language["DS_0038"], buttons: MessageBoxButtons.YesNo, icon: MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                switch(settingsMode)
                {
                    case SettingsMode.All:
                        SetupAllSettings(
                                    ApplicationSettings.Window.DefaultDisplaySettings(),
                                    ApplicationSettings.PointCloud.DefaultDisplaySettings(),
                                    ApplicationSettings.Tunnel.DefaultDisplaySettings(),
                                    ApplicationSettings.Line.DefaultDisplaySettings(),
                                    ApplicationSettings.Point.DefaultDisplaySettings(),
                                    ApplicationSettings.Section.DefaultDisplaySettings());
                        break;

                    case SettingsMode.Tunnel:
                        SetupTunnelSettings(ApplicationSettings.Tunnel.DefaultDisplaySettings());
                        break;

                    case SettingsMode.Section:
                        SetupSectionSettings(ApplicationSettings.Section.DefaultDisplaySettings());
                        break;

                }
                
            }
           
        }



        #endregion

        #region Other methods
        /// <summary>
        /// Swallows Left and Right on the tab control so the arrow keys cannot switch tabs; page
        /// changes go through the tree instead.
        /// </summary>
        private void tabControlSettings_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Shows the tab page named by the selected node's Tag and builds the window title from the
        /// mode and the node texts.
        /// </summary>
        private void treeViewPages_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node == null) return;

            string tab = e.Node.Tag.ToString();
            // A Tag that names no tab page leaves the current tab showing, though the title is
            // still updated.
            if (tabControlSettings.TabPages.ContainsKey(tab))
            {
                tabControlSettings.SelectedTab = tabControlSettings.TabPages[tab];
            }

            string titleName = "";
            switch (settingsMode)
            {
                case SettingsMode.All:
                    {
                        titleName = Program.Language["MN_OPTIONS"];
                        // A top-level node in the full mode shows its own text plus its first
                        // child's text, because its Tag opens that child's page. The title then
                        // reads as the "MN_OPTIONS" text, then the group text, then the child
                        // text, each separated by "  -  ".
                        if (e.Node.Parent == null)
                        {
                            titleName += "  -  " + e.Node.Text +"  -  "+ e.Node.Nodes[0]?.Text;
                        }
                        else
                        {
                            // A child node's title shows its parent group text and then its own
                            // text.
                            titleName += "  -  " + e.Node.Parent.Text + "  -  " + e.Node.Text;
                        }
                    }
                    break;

                case SettingsMode.Tunnel:
                    // In the flat tunnel and section modes, nodes have no parent, so the title is
                    // the mode text plus the node text; any other mode leaves the title empty.
                    titleName = Program.Language["MW_0049"] +"  -  " + e.Node.Text;
                    break;

                case SettingsMode.Section:
                    titleName = Program.Language["MW_0048"] + "  -  " + e.Node.Text;
                    break;
            }
            
            Text = titleName;
            // Focus is returned to the tree after the tab switch so keyboard navigation keeps
            // working.
            treeViewPages.Focus();
        }

        /// <summary>
        /// Replaces the tree's built-in arrow key handling. Up and Down move between visible nodes.
        /// Left and Right collapse or expand a group on the first press and move to the previous or
        /// next node on the next press. Every key is marked handled.
        /// </summary>
        private void treeViewPages_KeyDown(object sender, KeyEventArgs e)
        {
            TreeNode node = treeViewPages.SelectedNode; //get selected node

            // Check for a null node.
            if (node == null)
            {
                e.Handled = true;
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.Left:
                    // A node with no children moves the selection to the previous visible node on
                    // Left, with nothing to collapse.
                    if (node.Nodes == null || node.Nodes.Count <= 0)
                    {
                        if (node.PrevVisibleNode != null)
                        {
                            treeViewPages.SelectedNode = node.PrevVisibleNode;
                        }
                    }
                    else
                    {
                        // On a group, Left collapses an expanded group first, and only a collapsed
                        // group moves the selection up.
                        if (node.IsExpanded)
                        {
                            node.Collapse();
                        }
                        else
                        {
                            if (node.PrevVisibleNode != null)
                            {
                                treeViewPages.SelectedNode = node.PrevVisibleNode;
                            }
                        }
                    }
                    break;

                case Keys.Right:
                    if (node.Nodes == null || node.Nodes.Count <= 0)
                    {
                        if (node.NextVisibleNode != null)
                        {
                            treeViewPages.SelectedNode = node.NextVisibleNode;
                        }
                    }
                    else
                    {
                        // On a group, Right expands a collapsed group first, and only an already
                        // expanded group moves the selection down.
                        if (!node.IsExpanded)
                        {
                            node.Expand();
                        }
                        else
                        {
                            if (node.NextVisibleNode != null)
                            {
                                treeViewPages.SelectedNode = node.NextVisibleNode;
                            }
                        }
                    }
                    break;

                case Keys.Up: // = (int) arrow key up
                    // At the first node PrevVisibleNode is null, so the selection stays put.
                    if (node.PrevVisibleNode != null)
                    {
                        treeViewPages.SelectedNode = node.PrevVisibleNode;
                    }
                    break;

                case Keys.Down: // = (int) arrow key down
                    // At the last visible node NextVisibleNode is null, so the selection stays
                    // put.
                    if (node.NextVisibleNode != null)
                    {
                        treeViewPages.SelectedNode = node.NextVisibleNode;
                    }
                    break;
            }

            // Mark the keystroke as handled so it is not processed further.
            e.Handled = true;
        }
        #endregion

        #region Tunnel tab
        /// <summary>
        /// Opens the shading dialog with the current overbreak values; on OK it stores the new type
        /// and colour and repaints the preview, while Cancel keeps the old ones.
        /// </summary>
        private void panelOverbreakShading_Click(object sender, EventArgs e)
        {
            using (ShadingDialog dialog = new ShadingDialog(overbreakColor, overbreakType))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    overbreakType = dialog.ShadingType;
                    overbreakColor = dialog.ShadingColor;
                    panelOverbreakShading.Invalidate();
                }
            }
        }

        /// <summary>
        /// Draws the overbreak preview from the fields, so it always reflects the last loaded or
        /// chosen shading.
        /// </summary>
        private void panelOverbreakShading_Paint(object sender, PaintEventArgs e)
        {
            Services.Shading.DrawShading(overbreakType, e.Graphics, overbreakColor);
        }

        /// <summary>
        /// The same flow as the overbreak panel, applied to the underbreak fields and panel.
        /// </summary>
        private void panelUnderbreakShading_Click(object sender, EventArgs e)
        {
            using (ShadingDialog dialog = new ShadingDialog(underbreakColor, underbreakType))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    underbreakColor = dialog.ShadingColor;
                    underbreakType = dialog.ShadingType;
                    panelUnderbreakShading.Invalidate();
                }
            }
        }

        private void panelUnderbreakShading_Paint(object sender, PaintEventArgs e)
        {
            // Draws the underbreak preview from its own pair of fields.
            Services.Shading.DrawShading(underbreakType, e.Graphics, underbreakColor);
        }
        #endregion

        #region Shape control table

        /// <summary>
        /// A row the user adds starts with an empty chainage, the placeholder shape in both shape
        /// columns and "no" for morph, matching how SetupTunnelSettings shows an item with no
        /// values.
        /// </summary>
        private void dataGridShapeControl_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            e.Row.Cells[colChainage.Name].Value = "";
            e.Row.Cells[colDesign.Name].Value = Program.Language["MW_0056"];
            e.Row.Cells[colDynamic.Name].Value = Program.Language["MW_0056"];
            e.Row.Cells[colMorph.Name].Value = Program.Language["MB_NO"];

        }

        /// <summary>
        /// Supplies the same starting values for the new-row template, so new rows get them
        /// whichever event fills them first.
        /// </summary>
        private void dataGridShapeControl_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            e.Row.Cells[colChainage.Name].Value = "";
            e.Row.Cells[colDesign.Name].Value = Program.Language["MW_0056"];
            e.Row.Cells[colDynamic.Name].Value = Program.Language["MW_0056"];
            e.Row.Cells[colMorph.Name].Value = Program.Language["MB_NO"];
        }

        /// <summary>
        /// Starts editing and drops the list open on entry into a combo box column, so one click
        /// shows the choices.
        /// </summary>
        private void dataGridShapeControl_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Skip if this is the column header or row header
            if (e.RowIndex == -1 || e.ColumnIndex == -1) return;

            // The cast to ComboBox relies on the editing control of a DataGridViewComboBoxColumn
            // being a combo box once BeginEdit has run.
            if (sender is DataGridView dataGridView && dataGridView.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
            {
                dataGridView.BeginEdit(true);
                ((ComboBox)dataGridView.EditingControl).DroppedDown = true;
            }
        }
        #endregion

        #region Control parameters

        /// <summary>
        /// Opens the interpolation dialog seeded from the ShapeControl's own X, Y and Angle, not
        /// from the working fields. On OK, RedrawShape is set when any returned value differs from
        /// the working fields, and then the fields take the new values.
        /// </summary>
        private void buttonControlParams_Click(object sender, EventArgs e)
        {
            var control = parentView?.Geometry.ShapeControl;
            if (control == null) return;

            using (ShapeInterpolationSettings dialog = new ShapeInterpolationSettings(control.X, control.Y, control.Angle))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // For example, with x = 10, y = 5 and a dialog returning CentreX 10 and
                    // CentreY 6, the changed y sets RedrawShape true. Nothing here sets it back to
                    // false.
                    if (x != dialog.CentreX || y != dialog.CentreY || sweepAngle != dialog.SweepAngle)
                    {
                        RedrawShape = true;
                    }

                    // Update values
                    x = dialog.CentreX;
                    y = dialog.CentreY;
                    sweepAngle = dialog.SweepAngle;
                }
            }
        }
        #endregion
    }
}
