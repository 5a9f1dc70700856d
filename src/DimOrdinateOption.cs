/*
 * Holds the settings for ordinate dimensions: text style, arrow style, precision, scale, axis
 * symbols and the coordinate system the dimensions are measured in. The constructor loads the
 * editable values from the application's user settings and then calls Commit. Commit resolves the
 * text style and arrow block to object ids in the drawing and sets the editor's UCS, so creating
 * an instance already changes the current UCS. SetLocalOption writes the editable values back and
 * saves them. The ids, width factor, DimCS and axis angle are never stored and are recomputed only
 * by Commit. The list methods supply the choices a dialog offers for arrows, precision and text
 * styles.
 */
using System;
using System.Collections.Generic;

using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.EditorInput;

using DallaRel.Properties;

namespace DallaRel
{
    class DimOrdinateOption
    {
        #region
        /// <summary>
        /// Cast from and back to the uint TextDirection setting, so 0 and 1 are the only values
        /// with a name.
        /// </summary>
        public enum ETextDirection { AlignedWithDimCSXAxis = 0, AlignedWithWCSXAxis = 1 };
        public string TextStyle { get; set; }
        /// <summary>
        /// Filled by Commit from the TextStyle name, and not persisted.
        /// </summary>
        public ObjectId TextStyleId{ get; set; }
        /// <summary>
        /// Overwritten by Commit with the XScale of the resolved style, so the 1.0 start value only
        /// lasts until the constructor's Commit call.
        /// </summary>
        public double TextStyleWidthFactor { get; set; } = 1.0;
        public double TextSize { get; set; }
        public ETextDirection TextDirection { get; set; }

        public string ArrowStyle { get; set; }
        public ObjectId ArrowStyleId { get; set; }
        public double ArrowSize { get; set; }


        /// <summary>
        /// Number of decimal places; GetPrecisionList pairs each value from 0 to 8 with its format
        /// string.
        /// </summary>
        public uint Decimal { get; set; }
        public double Scale { get; set; }
        public string SymbolX { get; set; }
        public string SymbolY { get; set; }
        public bool Exchange { get; set; }
        public bool Negate { get; set; }

        /// <summary>
        /// CurCS is 0, WCS is 1 and UCS is 2, matching the uint stored in the CS setting.
        /// </summary>
        public enum CoordinateSystem { CurCS = 0, WCS, UCS };
        public CoordinateSystem CS { get; set; }
        /// <summary>
        /// Static, so every instance shares it. SetCS copies it into DimCS and the editor UCS when
        /// CS is CurCS, so it has to be assigned before that path runs.
        /// </summary>
        public static Matrix3d curCS { get; set; }
        /// <summary>
        /// Maps points in the dimension coordinate system to world coordinates; SetCS assigns the
        /// same matrix to the editor's UCS.
        /// </summary>
        public Matrix3d DimCS { get; set; }
        /// <summary>
        /// Angle in radians from the world X axis to the DimCS X axis, measured about world Z and
        /// recomputed at the end of each SetCS call.
        /// </summary>
        public double DimCSXAxisRadianToWCSXAxis { get; set; }
        public double BaseX { get; set; }
        public double BaseY { get; set; }
        /// <summary>
        /// Given in degrees; SetCS converts it into RotateRadian.
        /// </summary>
        public double RotateAngle { get; set; }
        /// <summary>
        /// Set only in SetCS's UCS branch, from RotateAngle.
        /// </summary>
        private double RotateRadian;
        #endregion

        public DimOrdinateOption()
        {
            // The stored style name may not exist in the current drawing; the Commit call at the
            // end replaces it with Standard in that case.
            TextStyle = Properties.Settings.Default.TextStyle;
            TextSize = Properties.Settings.Default.TextSize;
            TextDirection = (ETextDirection)Properties.Settings.Default.TextDirection;


            ArrowStyle = Properties.Settings.Default.ArrowStyle;
            ArrowSize = Properties.Settings.Default.ArrowSize;

            Decimal = Properties.Settings.Default.Decimal;
            Scale = Properties.Settings.Default.Scale;

            SymbolX = Properties.Settings.Default.SymbolX;
            SymbolY = Properties.Settings.Default.SymbolY;

            Exchange = Properties.Settings.Default.Exchange;

            // Any uint that is not 0, 1 or 2 matches none of SetCS's branches, so DimCS and the
            // editor UCS keep whatever they held before.
            CS = (CoordinateSystem)Properties.Settings.Default.CS;
            BaseX = Properties.Settings.Default.BaseX;
            BaseY = Properties.Settings.Default.BaseY;
            RotateAngle = Properties.Settings.Default.RotateAngle;

            Negate = Properties.Settings.Default.Negate;

            // Runs last, so the lookups and the UCS change use the values loaded above.
            Commit();
        }

        /// <summary>
        /// Mirrors the constructor field for field, but leaves out TextStyleId, ArrowStyleId,
        /// TextStyleWidthFactor and DimCS, which Commit derives from these values.
        /// </summary>
        public void SetLocalOption()
        {
            Properties.Settings.Default.TextStyle = TextStyle;
            Properties.Settings.Default.TextSize = TextSize;
            Properties.Settings.Default.TextDirection = (uint)TextDirection;

            Properties.Settings.Default.ArrowStyle = ArrowStyle;
            Properties.Settings.Default.ArrowSize = ArrowSize;

            Properties.Settings.Default.Decimal = Decimal;
            Properties.Settings.Default.Scale = Scale;

            Properties.Settings.Default.SymbolX= SymbolX;
            Properties.Settings.Default.SymbolY = SymbolY;

            Properties.Settings.Default.Exchange = Exchange;

            Properties.Settings.Default.CS = (uint)CS;
            Properties.Settings.Default.BaseX = BaseX;
            Properties.Settings.Default.BaseY = BaseY;
            Properties.Settings.Default.RotateAngle = RotateAngle;

            Properties.Settings.Default.Negate = Negate;

            // Without this call the values above only change the in-memory settings object.
            Properties.Settings.Default.Save();
        }

        #region Class and Function used for init dialog
        //Arrow Style
        public class CArrowStyle
        {
            /// <summary>
            /// GlobalName is a fixed English key and LocalName is the text from the resource file.
            /// </summary>
            public string GlobalName { get; set; }
            public string LocalName { get; set; }
            /// <summary>
            /// The string that GetArrowObjectId passes to DIMBLK and looks up in the block table.
            /// The empty name on ClosedFilled is the case that takes its Leader branch.
            /// </summary>
            public string ArrowName { get; set; }
        }
        public List<CArrowStyle> GetArrowStyleList()
        {
            return new List<CArrowStyle>
            {
                new CArrowStyle{GlobalName = "ClosedFilled", LocalName = Properties.DallaRelRes.IDS_ARROWSTYLE_CLOSEDFILLED_LOCALNAME, ArrowName = ""},
                new CArrowStyle{GlobalName = "ClosedBlank", LocalName = Properties.DallaRelRes.IDS_ARROWSTYLE_CLOSEDBLANK_LOCALNAME, ArrowName = "_CLOSEDBLANK"},
                new CArrowStyle{GlobalName = "Closed", LocalName = Properties.DallaRelRes.IDS_ARROWSTYLE_CLOSED_LOCALNAME, ArrowName = "_CLOSED"},
                new CArrowStyle{GlobalName = "Dot", LocalName = Properties.DallaRelRes.IDS_ARROWSTYLE_DOT_LOCALNAME, ArrowName = "_DOT"},
                new CArrowStyle{GlobalName = "ArchitecturalTick", LocalName = Properties.DallaRelRes.IDS_ARROWSTYLE_ARCHITECTURALTICK_LOCALNAME, ArrowName = "_ARCHTICK"},
                new CArrowStyle{GlobalName = "Oblique", LocalName = Properties.DallaRelRes.IDS_ARROWSTYLE_OBLIQUE_LOCALNAME, ArrowName = "_OBLIQUE"},
                new CArrowStyle{GlobalName = "Open", LocalName = Properties.DallaRelRes.IDS_ARROWSTYLE_OPEN_LOCALNAME, ArrowName = "_OPEN"},
                new CArrowStyle{GlobalName = "Origin", LocalName = Properties.DallaRelRes.IDS_ARROWSTYLE_ORIGIN_LOCALNAME, ArrowName = "_ORIGIN"},
                new CArrowStyle{GlobalName = "Origin2", LocalName = Properties.DallaRelRes.IDS_ARROWSTYLE_ORIGIN2_LOCALNAME, ArrowName = "_ORIGIN2"},
                new CArrowStyle{GlobalName = "RightAngle", LocalName = Properties.DallaRelRes.IDS_ARROWSTYLE_RIGHTANGLE_LOCALNAME, ArrowName = "_OPEN90"},
                new CArrowStyle{GlobalName = "Angle30", LocalName = Properties.DallaRelRes.IDS_ARROWSTYLE_ANGLE30_LOCALNAME, ArrowName = "_OPEN30"},
                new CArrowStyle{GlobalName = "DotSmall", LocalName = Properties.DallaRelRes.IDS_ARROWSTYLE_DOTSMALL_LOCALNAME, ArrowName = "_DOTSMALL"},
                new CArrowStyle{GlobalName = "DotBlank", LocalName = Properties.DallaRelRes.IDS_ARROWSTYLE_DOTBLANK_LOCALNAME, ArrowName = "_DOTBLANK"},
                new CArrowStyle{GlobalName = "DotSmallBlank", LocalName = Properties.DallaRelRes.IDS_ARROWSTYLE_DOTSMALLBLANK_LOCALNAME, ArrowName = "_SMALL"},
                new CArrowStyle{GlobalName = "Box", LocalName = Properties.DallaRelRes.IDS_ARROWSTYLE_BOX_LOCALNAME, ArrowName = "_BOXBLANK"},
                new CArrowStyle{GlobalName = "BoxFilled", LocalName = Properties.DallaRelRes.IDS_ARROWSTYLE_BOXFILLED_LOCALNAME, ArrowName = "_BOXFILLED"},
                new CArrowStyle{GlobalName = "Triangle", LocalName = Properties.DallaRelRes.IDS_ARROWSTYLE_TRIANGLE_LOCALNAME, ArrowName = "_DATUMBLANK"},
                new CArrowStyle{GlobalName = "TriangleFilled", LocalName = Properties.DallaRelRes.IDS_ARROWSTYLE_TRIANGLEFILLED_LOCALNAME, ArrowName = "_DATUMFILLED"},
                new CArrowStyle{GlobalName = "Integral", LocalName = Properties.DallaRelRes.IDS_ARROWSTYLE_INTEGRAL_LOCALNAME, ArrowName = "_INTEGRAL"},
                new CArrowStyle{GlobalName = "None", LocalName = Properties.DallaRelRes.IDS_ARROWSTYLE_NONE_LOCALNAME, ArrowName = "_NONE"}
            };
        }
        //Precision
        public class CPrecision
        {
            public string Precision { get; set; }
            public uint Decimal { get; set; }
        }
        public List<CPrecision> GetPrecisionList()
        {
            // Each format string has as many zeros after the point as Decimal, for example Decimal
            // 3 with "0.000".
            return new List<CPrecision>
            {
                new CPrecision{Precision = "0", Decimal = 0},
                new CPrecision{Precision = "0.0", Decimal = 1},
                new CPrecision{Precision = "0.00", Decimal = 2},
                new CPrecision{Precision = "0.000", Decimal = 3},
                new CPrecision{Precision = "0.0000", Decimal = 4},
                new CPrecision{Precision = "0.00000", Decimal = 5},
                new CPrecision{Precision = "0.000000", Decimal = 6},
                new CPrecision{Precision = "0.0000000", Decimal = 7},
                new CPrecision{Precision = "0.00000000", Decimal = 8}
            };
        }
        //Text Style
        public List<TextStyleTableRecord> GetTextStyleList()
        {
            List<TextStyleTableRecord> textStyleList = new List<TextStyleTableRecord>();
            Database db = HostApplicationServices.WorkingDatabase;

            using (Transaction transaction = db.TransactionManager.StartTransaction())
            {
                TextStyleTable textStyleTable = transaction.GetObject(db.TextStyleTableId, OpenMode.ForRead) as TextStyleTable;
                foreach (ObjectId id in textStyleTable)
                {
                    TextStyleTableRecord textStyleTableRecord = transaction.GetObject(id, OpenMode.ForRead) as TextStyleTableRecord;
                    
                    // Skips records whose name is null or empty so that only named styles reach
                    // the list. It holds copies, which stay readable after the transaction ends.
                    if (!string.IsNullOrEmpty(textStyleTableRecord.Name))
                        textStyleList.Add(textStyleTableRecord.Clone() as TextStyleTableRecord);
                }
                transaction.Commit();
            }
            return textStyleList;
        }
        #endregion

        private void GetTextStyleIdAndWidthFactor()
        {
            Database db = HostApplicationServices.WorkingDatabase;

            using (Transaction transaction = db.TransactionManager.StartTransaction())
            {
                TextStyleTable textStyleTable = transaction.GetObject(db.TextStyleTableId, OpenMode.ForRead) as TextStyleTable;
                // A stored name missing from this drawing falls back to Standard. The fallback is
                // written into TextStyle itself, so a later SetLocalOption saves Standard.
                if(textStyleTable.Has(TextStyle) == false)
                {
                    TextStyle = "Standard";
                }
                TextStyleId = textStyleTable[TextStyle];
                
                TextStyleTableRecord textStyleTableRecord = transaction.GetObject(TextStyleId, OpenMode.ForRead) as TextStyleTableRecord;
                // XScale of the style, for example 0.8 for a narrowed font, becomes the width
                // factor used for the dimension text.
                TextStyleWidthFactor = textStyleTableRecord.XScale;
                
                transaction.Commit();
            }
        }

        private void GetArrowObjectId()
        {
            // The user's DIMBLK is saved here, and each branch puts it back. An empty style clears
            // DIMBLK and takes the id from a new Leader's Dimldrblk.
            string dimblk = Application.GetSystemVariable("DIMBLK") as string;
            if (ArrowStyle == "")
            {
                Application.SetSystemVariable("DIMBLK", "");
                using (Leader leader = new Leader())
                    this.ArrowStyleId = leader.Dimldrblk;
                Application.SetSystemVariable("DIMBLK", dimblk);
            }
            else
            {
                Database db = Application.DocumentManager.MdiActiveDocument.Database;
                // Setting DIMBLK to the style name comes before the block table lookup below,
                // which reads a block by that same name.
                Application.SetSystemVariable("DIMBLK", this.ArrowStyle);
                // Puts the user's DIMBLK back, an empty one (the default arrow) included.
                Application.SetSystemVariable("DIMBLK", dimblk);    //set system variable value to origin
                using (Transaction transaction = db.TransactionManager.StartTransaction())
                {
                    BlockTable blockTable = (BlockTable)transaction.GetObject(db.BlockTableId, OpenMode.ForRead);
                    // Uses the same string that was passed to DIMBLK as the block name, for
                    // example _DOT.
                    this.ArrowStyleId = blockTable[this.ArrowStyle];
                    transaction.Commit();
                }
            }
        }

        private void CalculateScale()
        {
            this.Scale = Scale;
        }

        public void SetCS()
        {
            Database db = HostApplicationServices.WorkingDatabase;
            // The Editor belongs to the document that owns the working database, so the UCS change
            // applies to that drawing.
            Editor ed = Application.DocumentManager.GetDocument(db).Editor;

            if (CS == CoordinateSystem.CurCS)
            {
                // Both targets get the same matrix, so the editor UCS and DimCS stay equal after
                // every branch that runs.
                this.DimCS = ed.CurrentUserCoordinateSystem = DimOrdinateOption.curCS;
            }
            else if (CS == CoordinateSystem.WCS)
            {
                this.DimCS = ed.CurrentUserCoordinateSystem = Matrix3d.Identity;
            }
            else if (CS == CoordinateSystem.UCS)
            {
                // origin is the world point (BaseX, BaseY, 0), where the new system's zero lies.
                Point3d worldOrigin = Point3d.Origin, origin = new Point3d(BaseX, BaseY, 0);
                RotateRadian = this.RotateAngle * Math.PI / 180.0;
                // The axes turn about world Z by the angle in radians. For example, 90 degrees
                // gives an X axis of (0,1,0) and a Y axis of (-1,0,0).
                Vector3d xAxis = Vector3d.XAxis.RotateBy(this.RotateRadian, Vector3d.ZAxis);
                Vector3d yAxis = Vector3d.YAxis.RotateBy(this.RotateRadian, Vector3d.ZAxis);
                Vector3d zAxis = Vector3d.ZAxis;

                // Flips Y so that Y values grow the other way. With 90 degrees the Y axis becomes
                // (1,0,0), while Z stays world Z.
                if (this.Negate == true) { yAxis = yAxis.Negate(); }

                // Maps the world axes onto the new ones. With BaseX 10, BaseY 5 and 90 degrees,
                // the point (1,0,0) in this system lands at world (10,6,0).
                this.DimCS= ed.CurrentUserCoordinateSystem = Matrix3d.AlignCoordinateSystem(
                    worldOrigin, Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis,
                    origin, xAxis, yAxis, zAxis);
            }
            // Redraws so the display shows the UCS that was just set.
            ed.UpdateScreen();

            // Projects the DimCS X axis into the plane of its own Z axis and takes its angle from
            // world X about Z, from 0 to 2π. WCS gives 0, and the 90-degree UCS example gives π/2.
            this.DimCSXAxisRadianToWCSXAxis
                = Vector3d.XAxis.GetAngleTo(this.DimCS.CoordinateSystem3d.Xaxis.TransformBy(Matrix3d.WorldToPlane(this.DimCS.CoordinateSystem3d.Zaxis)), Vector3d.ZAxis);
        }

        /// <summary>
        /// SetCS comes last because it also computes the axis angle from the DimCS it has just set.
        /// All four steps must run again after any option changes so the derived fields match it.
        /// </summary>
        public void Commit()
        {
            this.GetTextStyleIdAndWidthFactor();
            this.GetArrowObjectId();
            this.CalculateScale();
            this.SetCS();
        }
    }
}
