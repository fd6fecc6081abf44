/*
 * Represents one task of an FMT work as a registered BLE leaf item that holds its index and
 * parameter string.
 */
using MibeVio.Types;

namespace MibeVio.FMTAPI
{
    public class BLEItemFMTAPITask : BLEItem, IBLEItem
    {
        private BLEItemFMTAPIWork work;
        private int index;
        private string parameters;

        public static BLEItemKey GetKey(string product_name, string project_name, string work_name, string task_id)
        {
            // The key chains the product, project and work names with the index, e.g. index 3 of
            // work W ends in ".W.3".
            return new BLEItemKey(typeof(BLEItemFMTAPITask).FullName + "." + product_name + "." + project_name + "." + work_name + "." + task_id);
        }

        public static BLEItemFMTAPITask GetInstance(BLEItemFMTAPIWork work, int index, string parameters)
        {
            BLEFMTAPI container = BLEFMTAPI.GetInstance();
            BLEItemKey key = GetKey(
                (string)(work.Project.Product.Name),
                (string)(work.Project.Name),
                (string)(work.Name),
                index.ToString()
                );
            // When an item is already registered under the key it is returned as is, and the
            // parameters passed in this call are ignored.
            BLEItemFMTAPITask item = (BLEItemFMTAPITask)container.GetItem(key);
            if (item == null)
            {
                item = new BLEItemFMTAPITask(key, work, index, parameters);
                container.Register(item);
            }
            return item;
        }

        private BLEItemFMTAPITask(BLEItemKey key, BLEItemFMTAPIWork work, int index, string parameters): base(key)
        {
            this.work = work;
            this.index = index;
            this.parameters = parameters;
            // The display name is built from the index, e.g. index 3 gives "task-3".
            base.Name = new BLEItemPropertyString("task-" + this.index.ToString());
        }

        public string Parameters
        {
            get
            {
                return parameters;
            }
        }
    }
}
