using System;
using System.ComponentModel;
using System.Linq;
using BELMETO.Models;

namespace BELRORO.Forms
{
    /// <summary>
    /// The survey points of one TBM reading, with a row for each point (TransformationData) that
    /// the TBM control grid shows: survey coordinates, the matching machine control point and
    /// the residuals of the fit.
    /// </summary>
    public class TBMDTM : DTM
    {
        public BindingList<BoundTBM> TransformationData { get; } = new BindingList<BoundTBM>();

        public TBMDTM()
        {
        }

        /// <summary>A copy of the model's points (and name), each with its grid row.</summary>
        public TBMDTM(DTM source)
        {
            if (source == null)
            {
                return;
            }
            Name = source.Name;
            foreach (DTMPoint p in source.Points)
            {
                DTMPoint copy = new DTMPoint(p.X, p.Y, p.Z) { PointID = p.PointID };
                Points.Add(copy);
                TransformationData.Add(new BoundTBM { PointID = p.PointID ?? "", SurveyX = p.X, SurveyY = p.Y, SurveyZ = p.Z });
            }
        }

        /// <summary>Sets the control (machine) coordinates of the point's row.</summary>
        public void AddControl(string pointId, double x, double y, double z)
        {
            BoundTBM row = Row(pointId);
            row.ControlX = x;
            row.ControlY = y;
            row.ControlZ = z;
            TransformationData.ResetItem(TransformationData.IndexOf(row));
        }

        /// <summary>Sets the residuals of the point's row.</summary>
        public void AddResidual(string pointId, double x, double y, double z)
        {
            BoundTBM row = Row(pointId);
            row.ResidualX = x;
            row.ResidualY = y;
            row.ResidualZ = z;
            TransformationData.ResetItem(TransformationData.IndexOf(row));
        }

        /// <summary>The row of the point, made from the point (or empty) when it has none yet.</summary>
        private BoundTBM Row(string pointId)
        {
            string id = pointId ?? "";
            BoundTBM row = TransformationData.FirstOrDefault(r => string.Equals(r.PointID, id, StringComparison.OrdinalIgnoreCase));
            if (row == null)
            {
                DTMPoint p = Points.FirstOrDefault(q => string.Equals(q.PointID, id, StringComparison.OrdinalIgnoreCase));
                row = new BoundTBM { PointID = id };
                if (p != null)
                {
                    row.SurveyX = p.X;
                    row.SurveyY = p.Y;
                    row.SurveyZ = p.Z;
                }
                TransformationData.Add(row);
            }
            return row;
        }
    }
}
