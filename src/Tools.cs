using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using Application = ZwSoft.ZwCAD.ApplicationServices.Application;

namespace DallaRel
{
    class Tools
    {
        static Font font;

        /// <summary>
        /// The one font of every dialog and of the arrow list.
        /// </summary>
        public static Font GetFont()
        {
            return font ?? (font = new Font(SystemFonts.MessageBoxFont.FontFamily, 9F));
        }

        /// <summary>
        /// Hands the buffer's values to the host's command line: the command name, then its input.
        /// </summary>
        public static void ZcedCmd(ResultBuffer args)
        {
            Application.DocumentManager.MdiActiveDocument.Editor.Command(args.AsArray().Select(v => v.Value).ToArray());
        }

        /// <summary>
        /// Reads the defining point and the label point from XData [4] and [5], which Append writes
        /// with Point3d.ToString() as "(x,y,z)".
        /// </summary>
        public static void GetDefPointWCSAndSecPointWCS(BlockReference blk, ref Point3d defPoint, ref Point3d secPoint)
        {
            TypedValue[] values = blk.XData.AsArray();
            defPoint = ParsePoint((string)values[4].Value);
            secPoint = ParsePoint((string)values[5].Value);
        }

        static Point3d ParsePoint(string text)
        {
            double[] xyz = text.Trim('(', ')').Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return new Point3d(xyz[0], xyz[1], xyz[2]);
        }

        /// <summary>
        /// The entities of the block reference's definition in definition order (leader, line, X
        /// text, Y text). With copy they are clones; else they are opened for read in the caller's
        /// transaction.
        /// </summary>
        public static List<Entity> GetOriginEntitiesOrCopiesInBlkDef(Entity entity, bool copy)
        {
            Database db = HostApplicationServices.WorkingDatabase;
            List<Entity> entities = new List<Entity>();
            using (Transaction own = copy ? db.TransactionManager.StartTransaction() : null)
            {
                Transaction transaction = own ?? db.TransactionManager.TopTransaction;
                BlockTableRecord btr = transaction.GetObject((entity as BlockReference).BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
                foreach (ObjectId id in btr)
                {
                    Entity part = transaction.GetObject(id, OpenMode.ForRead) as Entity;
                    entities.Add(copy ? part.Clone() as Entity : part);
                }
                own?.Commit();
            }
            return entities;
        }

        /// <summary>
        /// A label whose XData lacks [4] and [5] gets its defining point (the leader start through
        /// the block transform) and its label point (the block position) there. A current label is
        /// left alone.
        /// </summary>
        public static void UpdateFromV1ToV2(Entity entity)
        {
            TypedValue[] values = entity.XData.AsArray();
            if (values.Length >= 6) return;
            BlockReference blkRef = entity as BlockReference;
            Leader leader = GetOriginEntitiesOrCopiesInBlkDef(entity, true)[0] as Leader;
            ResultBuffer rb = new ResultBuffer(values.Take(4).ToArray());
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, leader.VertexAt(0).TransformBy(blkRef.BlockTransform).ToString()));
            rb.Add(new TypedValue((int)DxfCode.ExtendedDataAsciiString, blkRef.Position.ToString()));

            Document doc = Application.DocumentManager.MdiActiveDocument;
            using (doc.LockDocument())
            using (Transaction transaction = doc.Database.TransactionManager.StartTransaction())
            {
                transaction.GetObject(entity.ObjectId, OpenMode.ForWrite).XData = rb;
                transaction.Commit();
            }
            doc.Editor.WriteMessage(Properties.DallaRelRes.IDS_UPDATE_MSG);
        }
    }
}
