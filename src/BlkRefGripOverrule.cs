/*
 * Overrules grip editing of block references so that moving a grip rewrites the referenced block
 * definition: the leader's first vertex, the line's end point and two texts. When grip points are
 * requested, GetBlkRefEntities takes copies of the definition's leader, line and texts and builds
 * a frame anchored at the leader's second vertex along the line. Each MoveGripPointsAt then
 * rebuilds the definition from that snapshot with the current offset, so repeated calls do not add
 * up, and RestoreWhenPressEsc writes the snapshot back. The GripOverruleOnOff command registers or
 * removes the one shared instance for block references carrying this plug-in's XData.
 */
using System;
using System.Collections.Generic;
using ZwSoft.ZwCAD.Runtime;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;
using System.Windows.Forms;
using DallaRel.Properties;

namespace DallaRel
{
    /// <summary>
    /// BlkRefGripOverrule，Block in drawing version is different with defination version support,
    /// </summary>
     class BlkRefGripOverrule: GripOverrule
    {
        /// <summary>
        /// These three are taken from the active document when the static instance is created; the
        /// GripDataCollection overload of GetGripPoints refreshes them.
        /// </summary>
        private Database db = HostApplicationServices.WorkingDatabase;
        private Document doc = ZwSoft.ZwCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
        private Editor ed = ZwSoft.ZwCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;

        /// <summary>
        /// BNeedToRestore变量用于指示是否需要将定义块还原。
        /// 当正对块引用stretch的时候，每次MoveGripPointsAt之后定义块会变化，这个函数将定义块还原到stretch前的状态。
        /// </summary>
        public static bool BNeedToRestore { get; set; } = false;

        /// <summary>
        /// 对一个overrule实例对象初始化，c#中调用该对象的方法之前必须进行初始化
        /// </summary>
        public static BlkRefGripOverrule theOverrule = new BlkRefGripOverrule();

        /// <summary>
        /// True while theOverrule is registered; each GripOverruleOnOff call flips it.
        /// </summary>
        private static bool overruling = false;

        /// <summary>
        /// Set when MoveGripPointsAt starts the keyboard hook so that the hook is started only
        /// once; nothing in this class clears it.
        /// </summary>
        public static bool bHasKeyBoardHook = false;

        /// <summary>
        /// 保存定义块下的照出线的副本
        /// </summary>
        private static Leader originLeaderCopy;

        /// <summary>
        /// 保存定义块下的线的副本
        /// </summary>
        private static Line originLineCopy;

        /// <summary>
        /// 保存定义块下文本的副本，文本顺序：编号文本，名称文本
        /// </summary>
        private static List<DBText> originTextsCopy = new List<DBText>();

        /// <summary>
        /// 保存定义块下照出线的起点在照出线坐标系中的坐标，用于判断照出线是否跨越原点
        /// </summary>
        private static Point3d originLeaderFirstPointUCS;

        /// <summary>
        /// 保存定义块下照出线的起点的副本在该块的UCS中的坐标系到WCS的变换矩阵
        /// </summary>
        private static Matrix3d matrix;

        /// <summary>
        /// 获得块定义下的照出线和引线实体和实例
        /// </summary>
        private void GetBlkRefEntities(Entity entity)
        {
            // Called with true to get copies, which stay as they are while the definition is
            // edited; indices 0 to 3 are read as leader, line and the two texts, and the list is
            // cleared first so it holds exactly two texts.
            originTextsCopy.Clear();
            List<Entity>  entities= Tools.GetOriginEntitiesOrCopiesInBlkDef(entity, true);
            originLeaderCopy = entities[0] as Leader;
            originLineCopy = entities[1] as Line;
            originTextsCopy.Add(entities[2] as DBText);
            originTextsCopy.Add(entities[3] as DBText);
            //计算照出线的坐标系到WCS的变换，不同的变换表示照出线在块下不同的位置
            Vector3d xAxisTemp = originLineCopy.EndPoint - originLineCopy.StartPoint;
            // The frame has its origin at the leader's second vertex, X along the line from start
            // to end and Y at 90° about world Z; matrix maps world points into this frame, so a
            // point's X there is its signed distance along the line from that vertex.
            xAxisTemp = xAxisTemp.GetNormal();
            Vector3d yAxisTemp = xAxisTemp.RotateBy(Math.PI / 2.0, Vector3d.ZAxis);
            CoordinateSystem3d sourceCoordinateSystem3dTemp = new CoordinateSystem3d(originLeaderCopy.VertexAt(1), xAxisTemp, yAxisTemp);
            matrix = Matrix3d.AlignCoordinateSystem(sourceCoordinateSystem3dTemp.Origin, sourceCoordinateSystem3dTemp.Xaxis, sourceCoordinateSystem3dTemp.Yaxis, sourceCoordinateSystem3dTemp.Zaxis,
                                                    Point3d.Origin, Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis);
            // Example: second vertex (5,5), line along +X and first vertex (2,8) give local X =
            // -3; ChangeBlockDefine compares this sign with the moved vertex.
            originLeaderFirstPointUCS = originLeaderCopy.VertexAt(0).TransformBy(matrix);
            // Writes the two leader vertices and the transformed first vertex to the command line.
            ed.WriteMessage(DallaRelRes.IDS_LEADER_FIRST_WCS_POINT + originLeaderCopy.VertexAt(0).ToString());
            ed.WriteMessage(DallaRelRes.IDS_LEADER_SECOND_WCS_POINT + originLeaderCopy.VertexAt(1).ToString());
            ed.WriteMessage(DallaRelRes.IDS_LEADER_FIRST_UCS_POINT + originLeaderFirstPointUCS.ToString());
        }

        //以下为修改块定义的函数，用事务在定义里修改实体。

        /// <summary>
        /// 按照块属性的改变更改定义块下对应的属性：照出线起点
        /// </summary>
        private void ChangeBlockDefine(Entity entity,Vector3d offset)
        {
            // The document is locked and the leader, line and texts are all changed inside one
            // transaction.
            using (doc.LockDocument())
            {
                using (Transaction transaction = db.TransactionManager.StartTransaction())
                {
                    // Called with false to get the definition's own entities rather than copies;
                    // they are upgraded to write before they are changed.
                    List<Entity> entities = Tools.GetOriginEntitiesOrCopiesInBlkDef(entity,false);
                    Leader originLeader = entities[0] as Leader;
                    Line originLine = entities[1] as Line;
                    List<DBText> originTexts = new List<DBText>() { entities[2] as DBText, entities[3] as DBText };

                    originLeader.UpgradeOpen();
                    originLine.UpgradeOpen();
                    originTexts[0].UpgradeOpen();
                    originTexts[1].UpgradeOpen();

                    //写入引出线信息
                    originLeader.SetVertexAt(0, originLeaderCopy.VertexAt(0).TransformBy(Matrix3d.Displacement(-offset)));
                    // The negated offset is applied to the snapshot vertex, not to the current
                    // one, so each call during a grip move sets an absolute position.
                    Point3d tempPoint = originLeader.VertexAt(0).TransformBy(matrix);
                    // Example: snapshot local X -3 and moved X +2 give -6, so the leader has
                    // crossed the second vertex and the line end is mirrored through the line
                    // start, e.g. start (0,0) and end (10,0) give (-10,0).
                    if (originLeaderFirstPointUCS.X * tempPoint.X < 0) //照出线跨越原点
                        originLine.EndPoint = originLineCopy.EndPoint.TransformBy(Matrix3d.Mirroring(originLineCopy.StartPoint));
                    else
                        originLine.EndPoint = originLineCopy.EndPoint;

                    //写入文本信息
                    if (originLeaderFirstPointUCS.X * tempPoint.X < 0)
                    {
                        // On a crossing each text moves from its snapshot position by the new line
                        // vector, e.g. (-10,0) for the line above; otherwise the texts go back to
                        // their snapshot positions.
                        for (int i = 0; i < originTexts.Count; i++)
                        {
                            originTexts[i].Position = originTextsCopy[i].Position.TransformBy(Matrix3d.Displacement(originLine.EndPoint - originLine.StartPoint));
                        }
                    }
                    else
                    {
                        for (int i = 0; i < originTexts.Count; i++)
                        {
                            originTexts[i].Position = originTextsCopy[i].Position;
                        }
                    }
                    // Without Commit, disposing the transaction would discard these definition
                    // edits.
                    transaction.Commit();
                }
            }
        }
        /// <summary>
        /// 用于在对块引用进行Stretch时，当用户按下ESC取消移动时还原定义块
        /// </summary>
        private void RestoreWhenPressEsc(Entity entity)
        {
            // With a zero offset the leader vertex equals the snapshot, so the product in
            // ChangeBlockDefine is the square of the snapshot X and is never negative; the line
            // and texts therefore return to their snapshot state as well.
            ChangeBlockDefine(entity, new Vector3d(0,0,0));
            BNeedToRestore = false;
        }
        #region 重载方法
        public override void GetGripPoints(Entity entity, GripDataCollection grips, double curViewUnitSize, int gripSize, Vector3d curViewDir, GetGripPointsFlags bitFlags)
        {
            // Refreshing before each grip query makes later transactions and messages target the
            // currently active document.
            db = HostApplicationServices.WorkingDatabase;
            doc = ZwSoft.ZwCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            ed = ZwSoft.ZwCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
            base.GetGripPoints(entity, grips, curViewUnitSize, gripSize, curViewDir, bitFlags);
        }

        public override void GetGripPoints(Entity entity, Point3dCollection gripPoints, IntegerCollection snapModes, IntegerCollection geometryIds)
        {
            // Each grip point query takes a fresh snapshot of the definition, which is the
            // baseline for the moves that follow.
            base.GetGripPoints(entity, gripPoints, snapModes, geometryIds);
            ed.WriteMessage("\nEntity的ObjectId是：" + entity.ObjectId.ToString());
            GetBlkRefEntities(entity);
            Tools.UpdateFromV1ToV2(entity);
        }

        public override void MoveGripPointsAt(Entity entity, GripDataCollection grips, Vector3d offset, MoveGripPointsFlags bitFlags)
        {
            
            // This overload only forwards; the definition is rewritten in the index-based overload
            // below.
            base.MoveGripPointsAt(entity, grips, offset, bitFlags);
        }

        public override void MoveGripPointsAt(Entity entity, IntegerCollection indices, Vector3d offset)
        {
            // The keyboard hook is installed on the first move and kept afterwards; the flag stops
            // later moves from installing it again.
            if (!bHasKeyBoardHook)
            {
                KeyPressHook.Hook_Start();
                bHasKeyBoardHook = true;
            }
            // The base move runs first, then the definition is rebuilt from the snapshot with the
            // same offset.
            base.MoveGripPointsAt(entity, indices, offset);
            ChangeBlockDefine(entity, offset);
        }

        public override void OnGripStatusChanged(Entity entity, GripStatus status)
        {
            // Any grip status change restores the definition while the flag is set; the status
            // value is not checked.
            if (BNeedToRestore)
            {
                RestoreWhenPressEsc(entity);
            }
        }

        #endregion
        /// <summary>
        /// 作为命令调用来开关Overrule
        /// </summary>
        [CommandMethod("GripOverruleOnOff")]
        public static void GripOverruleOnOff()
        {
            // Adding and removing use the same static theOverrule, so a removal matches the
            // instance that was added.
            if (overruling)
            {
                Overrule.RemoveOverrule(RXObject.GetClass(typeof(BlockReference)),
                                        theOverrule);
            }
            else
            {
                // With this XData filter, only block references that carry XData under
                // PlugInApplication.AppName are overruled.
                theOverrule.SetXDataFilter(PlugInApplication.AppName);
                Overrule.AddOverrule(RXObject.GetClass(typeof(BlockReference)),
                                    theOverrule, true);
            }
            overruling = !overruling;
            // Every call switches global overruling on, including the call that removes this
            // overrule.
            Overrule.Overruling = true;
        }
    }
}
