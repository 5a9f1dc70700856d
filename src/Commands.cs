/*
 * Runs an interactive command that places ordinate-dimension blocks and also re-creates or exports
 * blocks it placed earlier. EXDIMORDINATE loops on a point prompt: a picked point starts a drag
 * that sets the second point of a new DimOrdinateBlock. The keywords open an options dialog, run
 * BatchDim after a batch-options dialog, run Regen, or run Export. At start the command stores the
 * current UCS matrix in the static DimOrdinateOption.curCS and replaces the static
 * DimOrdinateBlock.DefaultOpt and BatchDefaultOpt. BatchDim reads BatchDefaultOpt, so it depends
 * on that setup. When the loop ends, CMDECHO and the UCS are put back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Runtime;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace DallaRel
{
    public class Commands
    {
        /// <summary>
        /// Registers the command name with the host CAD runtime; the method runs until the point
        /// prompt returns a status other than OK or Keyword.
        /// </summary>
        [CommandMethod("EXDIMORDINATE")]
        public void EXDIMORDINATE()
        {
            var db = HostApplicationServices.WorkingDatabase;
            var ed = Application.DocumentManager.GetDocument(db).Editor;
            // UCSNAME is empty when the active UCS is unnamed; the restore step after the loop
            // branches on that.
            var curUCS = Application.GetSystemVariable("UCSNAME").ToString();
            // CMDECHO is read as a short so the same boxed type can be written back at the end.
            var curCmdEcho = (short)Application.GetSystemVariable("CMDECHO");

            Application.SetSystemVariable("CMDECHO", 0);
            DimOrdinateOption.curCS = ed.CurrentUserCoordinateSystem;
            // Both option objects are rebuilt on every run of the command; BatchDim reads its
            // filter, position and offset from BatchDefaultOpt.
            DimOrdinateBlock.DefaultOpt = new DimOrdinateOption();
            DimOrdinateBlock.BatchDefaultOpt = new BatchDimOption();

            while (true)
            {
                var ppo = new PromptPointOptions(Properties.DallaRelRes.IDS_PICK_DIMPOINT_MSG);
                ppo.Keywords.Add("O", Properties.DallaRelRes.IDS_PICK_DIMPOINT_OPTION_O_LOCALNAME, Properties.DallaRelRes.IDS_PICK_DIMPOINT_OPTION_O_DISPLAYNAME);
                ppo.Keywords.Add("P", Properties.DallaRelRes.IDS_PICK_DIMPOINT_OPTION_P_LOCALNAME, Properties.DallaRelRes.IDS_PICK_DIMPOINT_OPTION_P_DISPLAYNAME);
                ppo.Keywords.Add("R", Properties.DallaRelRes.IDS_PICK_DIMPOINT_OPTION_R_LOCALNAME, Properties.DallaRelRes.IDS_PICK_DIMPOINT_OPTION_R_DISPLAYNAME);
                ppo.Keywords.Add("E", Properties.DallaRelRes.IDS_PICK_DIMPOINT_OPTION_E_LOCALNAME, Properties.DallaRelRes.IDS_PICK_DIMPOINT_OPTION_E_DISPLAYNAME);
                // With AllowNone, pressing Enter returns PromptStatus.None, which reaches the
                // break below and ends the command.
                ppo.AllowNone = true;
                var ppr = ed.GetPoint(ppo);

                if (ppr.Status == PromptStatus.Keyword)
                {
                    switch (ppr.StringResult)
                    {
                        case "O":
                            Application.ShowModalDialog(new OptionForm());
                            continue;
                        case "P":
                            // The batch run starts only when the batch dialog closes with OK; any
                            // other result goes back to the prompt.
                            if (DialogResult.OK != Application.ShowModalDialog(new BatchDimOptForm())) continue;
                            BatchDim();
                            continue;
                        case "R":
                            Regen();
                            continue;
                        case "E":
                            Export();
                            continue;
                    }
                }

                if (ppr.Status != PromptStatus.OK && ppr.Status != PromptStatus.Keyword) break;

                // The second point starts 0.001 away on each axis, so the block's two points are
                // never equal before the drag moves it.
                var dimBlk = new DimOrdinateBlock(ppr.Value,
                    new Point3d(ppr.Value.X + 0.001, ppr.Value.Y + 0.001,
                        ppr.Value.Z + 0.001), false);

                // The block is added to the drawing only when the drag finishes with OK; a
                // cancelled drag discards it and the loop prompts again.
                if (ed.Drag(dimBlk).Status == PromptStatus.OK)
                {
                    dimBlk.Append();
                }
            }

            // A named UCS is restored by sending the UCS command with the restore option and the
            // saved name; an unnamed one is restored from the matrix stored when the command
            // started.
            if (curUCS != "")
            {
                ResultBuffer args = new ResultBuffer();
                args.Add(new TypedValue((int)LispDataType.Text, "_UCS"));
                args.Add(new TypedValue((int)LispDataType.Text, "_R"));
                args.Add(new TypedValue((int)LispDataType.Text, curUCS));

                Tools.ZcedCmd(args);
            }
            else
            {
                ed.CurrentUserCoordinateSystem = DimOrdinateOption.curCS;
            }
            Application.SetSystemVariable("CMDECHO", curCmdEcho);
        }

        public void BatchDim()
        {
            var db = HostApplicationServices.WorkingDatabase;
            var ed = Application.DocumentManager.GetDocument(db).Editor;

            // The selection filter comes from BatchDefaultOpt.typedValues, so the batch options
            // decide which entity kinds can be picked.
            var acSSF = new SelectionFilter(DimOrdinateBlock.BatchDefaultOpt.typedValues);

            var selResult = ed.GetSelection(acSSF);
            if (selResult.Status != PromptStatus.OK)
            {
                return;
            }

            var selSet = selResult.Value;
            var lstPoints = new List<Point3d>();
            foreach (SelectedObject item in selSet)
            {
                // Each selected object is read in its own short read-only transaction; only
                // coordinates leave it, as Point3d values.
                using (var tran = db.TransactionManager.StartTransaction())
                {
                    var ent = tran.GetObject(item.ObjectId, OpenMode.ForRead) as Entity;
                    // Entities are matched by runtime type name. A circle gives its center, a
                    // block reference its insertion point, and a Polyline one point per vertex.
                    // Any other type adds nothing.
                    if (ent.GetType().Name.ToUpper() == "CIRCLE")
                    {
                        lstPoints.Add((ent as Circle).Center);
                    }
                    else if (ent.GetType().Name.ToUpper() == "BLOCKREFERENCE")
                    {
                        lstPoints.Add((ent as BlockReference).Position);
                    }
                    // 如果选中的是LwPline
                    else if (ent.GetType().Name.ToUpper() == "POLYLINE")
                    {
                        var pline = ent as Polyline;
                        var count = pline.NumberOfVertices;
                        for (var i = 0; i < count; i++)
                        {
                            lstPoints.Add(pline.GetPoint3dAt(i));
                        }
                    }
                    tran.Commit();
                }
            }

            foreach (var p in lstPoints)
            {
                // If Position matches none of the four corner strings, x and y stay 0, so the
                // second point is the origin. z is always 0.
                double x = 0;
                double y = 0;
                double z = 0;
                if (DimOrdinateBlock.BatchDefaultOpt.Position == Properties.DallaRelRes.IDS_POSLIST_LEFTTOP)
                {
                    // The offset is applied along a 45-degree diagonal, with the corner choosing
                    // the signs. For Offset 10, cos 45° = sin 45° ≈ 0.7071, so the point moves
                    // about 7.07 on each axis; left-top gives (p.X − 7.07, p.Y + 7.07).
                    x = p.X - DimOrdinateBlock.BatchDefaultOpt.Offset * Math.Cos(45.0 * Math.PI / 180); //45度角偏移量
                    y = p.Y + DimOrdinateBlock.BatchDefaultOpt.Offset * Math.Sin(45.0 * Math.PI / 180);
                }

                if (DimOrdinateBlock.BatchDefaultOpt.Position == Properties.DallaRelRes.IDS_POSLIST_RIGHTTOP)
                {
                    x = p.X + DimOrdinateBlock.BatchDefaultOpt.Offset * Math.Cos(45.0 * Math.PI / 180); //45度角偏移量
                    y = p.Y + DimOrdinateBlock.BatchDefaultOpt.Offset * Math.Sin(45.0 * Math.PI / 180);
                }

                if (DimOrdinateBlock.BatchDefaultOpt.Position == Properties.DallaRelRes.IDS_POSLIST_LEFTBOTTOM)
                {
                    x = p.X - DimOrdinateBlock.BatchDefaultOpt.Offset * Math.Cos(45.0 * Math.PI / 180); //45度角偏移量
                    y = p.Y - DimOrdinateBlock.BatchDefaultOpt.Offset * Math.Sin(45.0 * Math.PI / 180);
                }

                if (DimOrdinateBlock.BatchDefaultOpt.Position == Properties.DallaRelRes.IDS_POSLIST_RIGHTBOTTOM)
                {
                    x = p.X + DimOrdinateBlock.BatchDefaultOpt.Offset * Math.Cos(45.0 * Math.PI / 180); //45度角偏移量
                    y = p.Y - DimOrdinateBlock.BatchDefaultOpt.Offset * Math.Sin(45.0 * Math.PI / 180);
                }

                // Batch blocks are appended directly with the computed second point, with no drag,
                // and pass true where the interactive path passes false.
                var dimBlk = new DimOrdinateBlock(p, new Point3d(x, y, z), true);
                dimBlk.Append();
            }

        }

        public void Regen()
        {

            var db = HostApplicationServices.WorkingDatabase;
            var ed = Application.DocumentManager.GetDocument(db).Editor;

            // Only INSERT entities that carry XData registered under PlugInApplication.AppName can
            // be selected, which limits the selection to blocks this plugin created.
            var acSSF = new SelectionFilter(new TypedValue[] { 
                new TypedValue((int)DxfCode.Start, "INSERT"),
                new TypedValue((int)DxfCode.ExtendedDataRegAppName, PlugInApplication.AppName),    
            });

            var selOption = new PromptSelectionOptions();
            // Objects on locked layers are rejected because each selected block is opened for
            // write and erased below.
            selOption.RejectObjectsOnLockedLayers = true;

            var selResult = ed.GetSelection(selOption, acSSF);
            if (selResult.Status != PromptStatus.OK)
            {
                return;
            }

            var items = selResult.Value;
            foreach (SelectedObject item in items)
            {

                using (var tran = db.TransactionManager.StartTransaction())
                {
                    var blk = tran.GetObject(item.ObjectId, OpenMode.ForWrite) as BlockReference;
                    Point3d p1 = new Point3d(), p2 = new Point3d();
                    // Both points are read back from the existing block and used to build a
                    // replacement, so the new block gets the current options but keeps the old
                    // geometry.
                    Tools.GetDefPointWCSAndSecPointWCS(blk, ref p1, ref p2);

                    var dimBlk = new DimOrdinateBlock(p1, p2, true);
                    dimBlk.Append();

                    // The old block is erased only after its replacement has been appended. If the
                    // replacement step throws, the transaction is disposed without commit and the
                    // original block is not erased.
                    blk.Erase();
                    tran.Commit();
                }
            }
        }

        private void Export()
        {
            var db = HostApplicationServices.WorkingDatabase;
            var ed = Application.DocumentManager.GetDocument(db).Editor;

            // Uses the same XData filter as Regen, so every exported row comes from a block this
            // plugin placed.
            var acSSF = new SelectionFilter(new TypedValue[] { 
                new TypedValue((int)DxfCode.Start, "INSERT"),
                new TypedValue((int)DxfCode.ExtendedDataRegAppName, PlugInApplication.AppName),    
            });

            var selResult = ed.GetSelection(acSSF);
            if (selResult.Status != PromptStatus.OK)
            {
                return;
            }

            var selSet = selResult.Value;

            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.InitialDirectory = Environment.ExpandEnvironmentVariables("%USERPROFILE%\\Desktop");
                dlg.Filter = Properties.DallaRelRes.IDS_SAVEFILE_FILETYPE;
                dlg.RestoreDirectory = false;
                dlg.FileName = "OrdinateTable";
                // Cancelling the save dialog returns before any file is created or opened.
                if (dlg.ShowDialog() != DialogResult.OK) return;

                // The file is written with the system default encoding. Saving to an existing file
                // replaces its contents, as the save dialog's overwrite question says.
                System.IO.StreamWriter sw = new System.IO.StreamWriter(dlg.FileName, false, System.Text.Encoding.Default);
                // Writes one header line, then one line per selected block in selection-set order.
                // The label id, X and Y on each line are separated by fixed runs of spaces.
                sw.WriteLine(Properties.DallaRelRes.IDS_SAVEFILE_HEADER);
                for (int i = 0; i < selSet.Count; i++)
                {
                    TypedValue typedvalueLabelId;
                    TypedValue typedvalueX;
                    TypedValue typedvalueY;
                    using (var tran = db.TransactionManager.StartTransaction())
                    {
                        var selectedObjectId = selSet[i].ObjectId;
                        var ent = tran.GetObject(selectedObjectId, OpenMode.ForRead) as BlockReference;
                        // The XData is expected to hold the label id, X and Y at indexes 1 to 3,
                        // after the application name at index 0.
                        var resultBuffer = ent.XData;
                        typedvalueLabelId = resultBuffer.AsArray()[1];
                        typedvalueX = resultBuffer.AsArray()[2];
                        typedvalueY = resultBuffer.AsArray()[3];
                        tran.Commit();
                    }
                    // The values are written after the transaction has closed; the TypedValue
                    // locals hold them, so no database object is touched while writing.
                    sw.WriteLine(typedvalueLabelId.Value.ToString() + "           " + typedvalueX.Value.ToString() + "                    " + typedvalueY.Value.ToString());
                }
                sw.Close();

                // Opens the finished file with the program associated with its extension, through
                // the shell.
                System.Diagnostics.Process.Start(dlg.FileName);
            }
        }

    }
}
