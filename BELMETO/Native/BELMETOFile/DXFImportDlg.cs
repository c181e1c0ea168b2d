/*
 * Lists each layer of an imported model with how many points, polylines and lines are on it, all
 * ticked to start with. The list items and layerNames are filled in the same order, so a list
 * index maps directly to a layer name. Import removes everything on unticked layers from the model
 * in place before the dialog closes; Cancel leaves the model untouched.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;

namespace BELMETO.Native.BELMETOFile
{
    /// <summary>
    /// Shows what a DXF import found, layer by layer, and keeps only the ticked layers: OK takes
    /// the points, lines, blocks and triangles of unticked layers out of the model; Cancel drops
    /// the import.
    /// </summary>
    public class DXFImportDlg : Form
    {
        private readonly DTM model;
        private readonly CheckedListBox layerList = new CheckedListBox();
        private readonly List<string> layerNames;

        public DXFImportDlg(DTM model)
        {
            this.model = model;
            // Taken once; the list below and RemoveUntickedLayers both index into this snapshot. A
            // null model gives no layers, so CountOnLayer is never called on it.
            layerNames = model?.DrawingLayers?.Keys.ToList() ?? new List<string>();

            Text = "DXF Import";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 330);

            var summary = new Label
            {
                Location = new Point(12, 10),
                Size = new Size(396, 36),
                Text = model == null ? "" : model.Points.Count + " points, " + model.NumberOfPolyLines() + " polylines, " +
                    model.NumberOfStandardLines() + " lines, " + model.Triangles.Count + " triangles. Tick the layers to import."
            };
            layerList.Location = new Point(12, 50);
            layerList.Size = new Size(396, 230);
            layerList.CheckOnClick = true;
            foreach (var name in layerNames)
            {
                // Added ticked, so importing everything needs no clicks.
                layerList.Items.Add(name + "  (" + CountOnLayer(name) + ")", true);
            }

            var ok = new Button { Text = "Import", Location = new Point(252, 292), Size = new Size(75, 28) };
            // The Import button has no DialogResult of its own, so the model is trimmed first and
            // only then is the result set, which closes the modal dialog.
            ok.Click += (s, e) =>
            {
                RemoveUntickedLayers();
                DialogResult = DialogResult.OK;
            };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 292), Size = new Size(75, 28) };
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { summary, layerList, ok, cancel });
        }

        private int CountOnLayer(string layer)
        {
            // Counts points by their own layer, plus polylines and standard lines; triangles and
            // block inserts are not counted.
            return model.Points.Count(p => OwnLayer(p) == layer) +
                model.GetPolyLines().Count(l => l.Layer == layer) +
                model.GetStandardLines().Count(l => l.Layer == layer);
        }

        private static string OwnLayer(DTMPoint p)
        {
            // A point's Layers text is space-separated with its own layer first; blank text counts
            // as Default.
            return string.IsNullOrWhiteSpace(p.Layers) ? "Default" : p.Layers.Split(' ')[0];
        }

        private void RemoveUntickedLayers()
        {
            var dropped = new HashSet<string>();
            for (int i = 0; i < layerNames.Count; i++)
            {
                if (!layerList.GetItemChecked(i))
                {
                    dropped.Add(layerNames[i]);
                }
            }
            // When every layer is still ticked, the model is not changed.
            if (model == null || dropped.Count == 0)
            {
                return;
            }

            model.GetPolyLines().RemoveAll(l => dropped.Contains(l.Layer));
            model.GetStandardLines().RemoveAll(l => dropped.Contains(l.Layer));
            foreach (var p in model.Points)
            {
                // Block inserts belong to points but are removed by their own layer, whatever the
                // layer of the point.
                p.BlockInserts.RemoveAll(b => dropped.Contains(b.Layer));
            }

            // Only points whose own layer is dropped are removed; a point on a kept layer stays
            // even if a removed line used it.
            var gone = new HashSet<DTMPoint>(model.Points.Where(p => dropped.Contains(OwnLayer(p))));
            // Triangles touching any removed point are detached first, from a copied list because
            // detaching changes the collection, so no triangle keeps a corner the model no longer
            // holds.
            foreach (var t in model.Triangles.Where(t => gone.Contains(t.Point1) || gone.Contains(t.Point2) || gone.Contains(t.Point3)).ToList())
            {
                model.DetachTriangle(t);
            }
            foreach (var p in gone)
            {
                model.Points.Remove(p);
            }
            foreach (var name in dropped)
            {
                model.DrawingLayers.Remove(name);
            }
            // Asks for Default again after the removal, so the model keeps one even when Default
            // itself was unticked.
            model.GetLayer("Default");
        }
    }
}
