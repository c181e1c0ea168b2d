/*
 * Presents a CommonPoint under survey names: the control coordinates read and write the base
 * Origin values, and the world coordinates read and write the base Arbitrary values. The point ID,
 * transformed coordinates, chainage, offset and height difference are kept in this class's own
 * private fields.
 */
using BELMETO.Import;
using BELMETO.Models;
using BELMETO.UserInterface;

namespace BELRORO.Forms
{
    public class BoundTBM : CommonPoint
    {
        public string PointID
        {
            get { return ID; }
            set { ID = value; }
        }

        /// <summary>
        /// These properties store nothing themselves, so setting ControlX changes the inherited
        /// OriginX, and setting OriginX changes what ControlX returns.
        /// </summary>
        public double ControlX
        {
            get { return base.OriginX; }
            set { base.OriginX = value; }
        }
        public double ControlY
        {
            get { return base.OriginY; }
            set { base.OriginY = value; }
        }
        public double ControlZ
        {
            get { return base.OriginZ; }
            set { base.OriginZ = value; }
        }

        public double WorldX
        {
            get { return base.ArbitraryX; }
            set { base.ArbitraryX = value; }
        }
        public double WorldY
        {
            get { return base.ArbitraryY; }
            set { base.ArbitraryY = value; }
        }
        public double WorldZ
        {
            get { return base.ArbitraryZ; }
            set { base.ArbitraryZ = value; }
        }

        public double TransformedX
        {
            get { return TransX; }
            set { TransX = value; }
        }
        public double TransformedY
        {
            get { return TransY; }
            set { TransY = value; }
        }
        public double TransformedZ
        {
            get { return TransZ; }
            set { TransZ = value; }
        }
        public double Chainage
        {
            get { return  Ch; }
            set { Ch = value; }
        }
        public double Offset
        {
            get { return Off; }
            set { Off = value; }
        }
        public double HtDiff
        {
            get { return Ht; }
            set { Ht = value; }
        }
        /// <summary>
        /// These start at -999, so a value read before its setter runs comes back as -999 rather
        /// than zero; a stored -999 looks the same as one never set.
        /// </summary>
        double Ch = -999, Off = -999, Ht = -999;
        double TransX=-999, TransY=-999, TransZ=-999;
        /// <summary>
        /// Starts as an empty string, so PointID is never null unless null is assigned.
        /// </summary>
        string ID = "";
        
        public BoundTBM()
        {

        }
    }
}
