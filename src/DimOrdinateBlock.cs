/*
 * Builds an interactive ordinate annotation and then stores it in the drawing. The annotation is a
 * leader from a defining point to a second point that follows the cursor, an underline starting at
 * that second point, and two labels holding the defining point's X and Y coordinates in the
 * dimension coordinate system. The constructor copies DefaultOpt, resolves both points in DimCS
 * and WCS, and builds the entities through SetEntities. While dragging, Sampler moves the second
 * point and ChangeEntitiesProperties re-lays the line and labels, and WorldDraw paints all four.
 * Append then turns them into an anonymous block reference that carries extended data. DefaultOpt
 * must be assigned before construction.
 */
using System;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Runtime;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.GraphicsInterface;

namespace DallaRel
{
    class DimOrdinateBlock : DrawJig
    {
        public static DimOrdinateOption DefaultOpt { get; set; }
        public static BatchDimOption BatchDefaultOpt { get; set; }
        /// <summary>
        /// Snapshot of DefaultOpt taken at construction, so later changes to DefaultOpt do not
        /// affect a jig already running.
        /// </summary>
        DimOrdinateOption curOpt;
        Leader leader;
        Line line;
        DBText textX;
        DBText textY;
        /// <summary>
        /// Width of the wider of the two labels; it sizes the underline and the horizontal label
        /// offset.
        /// </summary>
        double textMaxLength;
        Point3d definingPointDimCS;
        Point3d definingPointWCS;
        /// <summary>
        /// Formatted coordinate strings shared by the label text and the extended data written in
        /// Append.
        /// </summary>
        string definingPointOrdXStr;
        string definingPointOrdYStr;
        Point3d secondPointDimCS;
        Point3d secondPointWCS;
        Point3d lineEndPoint;
        /// <summary>
        /// Set only by Append, to the inserted block reference.
        /// </summary>
        ObjectId blkRefId;
        public DimOrdinateBlock(Point3d _definingPoint, Point3d _secondPoint, bool regen = false)
        {
            curOpt = DefaultOpt;
            Plane plane = new Plane(curOpt.DimCS.CoordinateSystem3d.Origin, curOpt.DimCS.CoordinateSystem3d.Zaxis);
            // With regen the incoming points are already in WCS and DimCS is derived from them;
            // otherwise they are DimCS points and WCS is derived, so callers must pass the
            // matching flag.
            if (regen)
            {
                definingPointDimCS = _definingPoint.TransformBy(curOpt.DimCS.Inverse());
                definingPointWCS = _definingPoint;
                secondPointDimCS = _secondPoint.TransformBy(curOpt.DimCS.Inverse());
                secondPointWCS = _secondPoint;
            }
            else
            {
                definingPointDimCS = _definingPoint;
                definingPointWCS = definingPointDimCS.TransformBy(curOpt.DimCS);
                secondPointDimCS = _secondPoint;
                secondPointWCS = _secondPoint.TransformBy(curOpt.DimCS);
            }

            leader = new Leader();
            leader.AppendVertex(definingPointWCS);
            leader.AppendVertex(secondPointWCS);
            // The leader lies in the plane through the DimCS origin with the DimCS Z axis as its
            // normal.
            leader.SetPlane(plane);

            line = new Line();

            textX = new DBText();
            textY = new DBText();

            // Line and labels are created empty here; SetEntities fills every geometric and style
            // property before the first draw.
            SetEntities();
        }
        protected override bool WorldDraw(WorldDraw draw)
        {
            draw.Geometry.Draw(leader);
            draw.Geometry.Draw(line);
            draw.Geometry.Draw(textX);
            draw.Geometry.Draw(textY);
            return true;
        }
        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            // Only a point is acquired; 3D coordinates are allowed, and negative or zero responses
            // are refused.
            JigPromptPointOptions jigOpts = new JigPromptPointOptions(Properties.DallaRelRes.IDS_SPECIFY_LEADER_SECOND_POINT_MSG);
            jigOpts.Cursor = CursorType.NotSpecified;
            jigOpts.UserInputControls = (UserInputControls.Accept3dCoordinates | UserInputControls.NoNegativeResponseAccepted | UserInputControls.NoZeroResponseAccepted);

            //this is basically a wrapper around the acquirePoint and acquirePoints
            PromptPointResult res = prompts.AcquirePoint(jigOpts); 
            Point3d cursorPoint = res.Value;
            
            if (res.Status == PromptStatus.Cancel)
            {
                return SamplerStatus.Cancel;
            }
            // Returning NoChange for an unmoved cursor skips a needless rebuild and redraw.
            if (secondPointWCS != cursorPoint)
            {
                secondPointWCS = cursorPoint;
                // The DimCS copy is kept in step because the DimCS-aligned layout compares DimCS X
                // values.
                secondPointDimCS = secondPointWCS.TransformBy(curOpt.DimCS.Inverse());
                ChangeEntitiesProperties();
                return SamplerStatus.OK;
            }
            return SamplerStatus.NoChange;
        }
        void SetEntities()
        {
            // Example: X = 2.125, Scale = 1, Decimal = 2 gives Math.Round(2.125m, 2, AwayFromZero)
            // = 2.13, formatted "f2" as "2.13". The value goes through decimal so the midpoint
            // rule acts on exact decimal digits.
            definingPointOrdXStr = Math.Round((Decimal)(definingPointDimCS.X * curOpt.Scale), (Int32)curOpt.Decimal, MidpointRounding.AwayFromZero).ToString("f"+curOpt.Decimal);
            definingPointOrdYStr = Math.Round((Decimal)(definingPointDimCS.Y * curOpt.Scale), (Int32)curOpt.Decimal, MidpointRounding.AwayFromZero).ToString("f" + curOpt.Decimal);

            Database db = HostApplicationServices.WorkingDatabase;
            // Database defaults and the current dimension style come first, so the arrow size and
            // arrow block set below override them.
            leader.SetDatabaseDefaults(db);
            leader.SetDimstyleData(db.DimstyleData);
            leader.SetVertexAt(0, definingPointWCS);
            leader.Dimasz = curOpt.ArrowSize;
            leader.Dimldrblk = curOpt.ArrowStyleId;

            textX.TextString = curOpt.SymbolX + "=" + definingPointOrdXStr;
            textX.Height = curOpt.TextSize;
            textX.WidthFactor = curOpt.TextStyleWidthFactor;
            textX.TextStyleId = curOpt.TextStyleId;

            textY.TextString = curOpt.SymbolY + "=" + definingPointOrdYStr;
            textY.Height = curOpt.TextSize;
            textY.WidthFactor = curOpt.TextStyleWidthFactor;
            textY.TextStyleId = curOpt.TextStyleId;

            // Extents are read before any normal, position or rotation is applied, so each X span
            // is the label's own width.
            Extents3d textXextents = textX.GeometricExtents;
            Extents3d textYextents = textY.GeometricExtents;
            var maxLengthTextExtents = ((textXextents.MaxPoint.X - textXextents.MinPoint.X) >
                                       (textYextents.MaxPoint.X - textYextents.MinPoint.X)) ? textXextents : textYextents;
            textMaxLength = maxLengthTextExtents.MaxPoint.X - maxLengthTextExtents.MinPoint.X;
            // For WCS-aligned text, line and labels lie flat in the world XY plane; otherwise they
            // share the DimCS Z axis as normal.
            if (curOpt.TextDirection == DimOrdinateOption.ETextDirection.AlignedWithWCSXAxis)
            {
                line.Normal = Vector3d.ZAxis;
                textX.Normal = Vector3d.ZAxis;
                textY.Normal = Vector3d.ZAxis;
            }
            else
            {
                line.Normal = curOpt.DimCS.CoordinateSystem3d.Zaxis;
                textX.Normal = curOpt.DimCS.CoordinateSystem3d.Zaxis;
                textY.Normal = curOpt.DimCS.CoordinateSystem3d.Zaxis;
            }

            ChangeEntitiesProperties();
        }
        void ChangeEntitiesProperties()
        {
            // Vertex 1 of the leader and the start of the underline both track the second point,
            // so the underline hangs off the leader's end.
            leader.SetVertexAt(1, secondPointWCS);
            line.StartPoint = secondPointWCS;

            if (curOpt.TextDirection == DimOrdinateOption.ETextDirection.AlignedWithWCSXAxis)
            {
                // The underline runs away from the defining point. Example: widest label 10 units
                // long gives a 12-unit line to the right when the second point is right of the
                // defining point, and to the left otherwise.
                if (secondPointWCS.X > definingPointWCS.X)
                {
                    lineEndPoint = new Point3d(line.StartPoint.X + textMaxLength * 1.2, line.StartPoint.Y, line.StartPoint.Z);
                }
                else
                {
                    lineEndPoint = new Point3d(line.StartPoint.X - textMaxLength * 1.2, line.StartPoint.Y, line.StartPoint.Z);
                }
            }
            else if (curOpt.TextDirection == DimOrdinateOption.ETextDirection.AlignedWithDimCSXAxis)
            {
                //transform to dim CS, get endpoint coord, transform back to WCS
                Point3d dimLineStartPoint = line.StartPoint.TransformBy(curOpt.DimCS.Inverse());
                Point3d dimLineEndPoint;
                if (secondPointDimCS.X > definingPointDimCS.X)
                {
                    dimLineEndPoint = new Point3d(dimLineStartPoint.X + textMaxLength * 1.2, dimLineStartPoint.Y, dimLineStartPoint.Z);
                }
                else
                {
                    dimLineEndPoint = new Point3d(dimLineStartPoint.X - textMaxLength * 1.2, dimLineStartPoint.Y, dimLineStartPoint.Z);
                }
                lineEndPoint = dimLineEndPoint.TransformBy(curOpt.DimCS);
            }
            line.EndPoint = lineEndPoint;

            if (curOpt.TextDirection == DimOrdinateOption.ETextDirection.AlignedWithWCSXAxis)
            {
                // Labels are anchored at the left end of the underline, which is its start when it
                // runs right and its end when it runs left, so the text always sits over the line.
                if (secondPointWCS.X > definingPointWCS.X)
                {
                    textX.Position = line.StartPoint;
                    textY.Position = line.StartPoint;
                }
                else
                {
                    textX.Position = line.EndPoint;
                    textY.Position = line.EndPoint;

                }
            }
            else if (curOpt.TextDirection == DimOrdinateOption.ETextDirection.AlignedWithDimCSXAxis)
            {
                if (secondPointDimCS.X > definingPointDimCS.X)
                {
                    textX.Position = line.StartPoint;
                    textY.Position = line.StartPoint;
                }
                else
                {
                    textX.Position = line.EndPoint;
                    textY.Position = line.EndPoint;
                }
                // Rotation matches the labels to the DimCS X direction as seen in WCS.
                textX.Rotation = curOpt.DimCSXAxisRadianToWCSXAxis;
                textY.Rotation = curOpt.DimCSXAxisRadianToWCSXAxis;
                if (secondPointDimCS.X < definingPointDimCS.X)
                {
                    textX.Position = line.EndPoint;
                    textY.Position = line.EndPoint;
                }
            }

            //display in double-line is lower than display in single line in WCS, so move up text as small as textheight*1.2
            if (curOpt.TextDirection == DimOrdinateOption.ETextDirection.AlignedWithWCSXAxis)
            {
                // Example with height 2.5 and widest label 10: both labels shift 1 unit along the
                // line. The X label baseline rises 0.5 above the line, and the Y label baseline
                // drops 3, so its top sits 0.5 below the line.
                textX.TransformBy(Matrix3d.Displacement(new Vector3d(textMaxLength * 0.1, (textX.Height)*0.2, 0)));
                textY.TransformBy(Matrix3d.Displacement(new Vector3d(textMaxLength * 0.1, (0 - textY.Height)*1.2, 0)));
            }
            else
            {
                //InverseDimCS, move up, apply Dimcs
                textX.TransformBy(curOpt.DimCS.Inverse());
                textY.TransformBy(curOpt.DimCS.Inverse());
                textX.TransformBy(Matrix3d.Displacement(new Vector3d(textMaxLength * 0.1, (textX.Height) * 0.2, 0)));
                textY.TransformBy(Matrix3d.Displacement(new Vector3d(textMaxLength * 0.1, (0- textY.Height) * 1.2, 0)));
                textX.TransformBy(curOpt.DimCS);
                textY.TransformBy(curOpt.DimCS);
            }

            // Exchange swaps the two anchor points, putting the Y label above the line and the X
            // label below.
            if (curOpt.Exchange)
            {
                Point3d temp = textX.Position;
                textX.Position = textY.Position;
                textY.Position = temp;
            }
        
        }
        public void Append()
        {
            Database db = HostApplicationServices.WorkingDatabase;
            // Start a transaction	
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                // Open the Block table for write
                BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;
                // Use model space by default
                ObjectId spaceId = bt[BlockTableRecord.ModelSpace];
                
                // If paper space is active, use paperspace
                object pSpace = Application.GetSystemVariable("CVPORT");
                // A layout with CVPORT equal to 1 means paper space itself is active rather than a
                // viewport, so the entities go to paper space.
                if (!db.TileMode && Convert.ToInt32(pSpace) == 1)
                {
                    spaceId = bt[BlockTableRecord.PaperSpace];
                }
                BlockTableRecord space = trans.GetObject(spaceId, OpenMode.ForWrite) as BlockTableRecord;

                //move into displacement, make it as a block
                leader.TransformBy(Matrix3d.Displacement(Point3d.Origin - secondPointWCS));
                line.TransformBy(Matrix3d.Displacement(Point3d.Origin - secondPointWCS));
                textX.TransformBy(Matrix3d.Displacement(Point3d.Origin - secondPointWCS));
                textY.TransformBy(Matrix3d.Displacement(Point3d.Origin - secondPointWCS));
                BlockTableRecord btr = new BlockTableRecord();
                btr.AppendEntity(leader);
                btr.AppendEntity(line);
                btr.AppendEntity(textX);
                btr.AppendEntity(textY);
                // A name starting with *U makes the block anonymous, and the database assigns its
                // final unique name.
                btr.Name ="*U";
                ObjectId blkDefId = bt.Add(btr);
                trans.AddNewlyCreatedDBObject(btr, true);

                //add blockreference in the current space
                BlockReference blkRef = new BlockReference(secondPointWCS, blkDefId);
                blkRefId = space.AppendEntity(blkRef);
                trans.AddNewlyCreatedDBObject(blkRef, true);

                // Open the regAppTable for write
                RegAppTable rat = trans.GetObject(db.RegAppTableId, OpenMode.ForWrite) as RegAppTable;
                // Extended data may only name a registered application, so the application name is
                // registered once per drawing before it is used.
                if (!rat.Has(PlugInApplication.AppName))
                {
                    RegAppTableRecord ratr = new RegAppTableRecord();
                    ratr.Name = PlugInApplication.AppName;
                    rat.Add(ratr);
                    trans.AddNewlyCreatedDBObject(ratr, true);
                }
                using ResultBuffer rb = new ResultBuffer();
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataRegAppName, PlugInApplication.AppName));
                // The record holds a ZB_ tag with the local time to the millisecond, followed by
                // the two formatted coordinates and the defining and second points as strings in
                // WCS.
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, "ZB_" + DateTime.Now.ToLocalTime().ToString("yyyy-MM-dd_HH:mm:ss.fff")));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, definingPointOrdXStr));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, definingPointOrdYStr));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, definingPointWCS.ToString()));
                rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, secondPointWCS.ToString()));
                // Nothing is saved to the database until the transaction commits, and disposing an
                // uncommitted transaction discards all of it.
                blkRef.XData = rb;
                // Save the new object to the database
                trans.Commit();
            }
        }
    }
}
