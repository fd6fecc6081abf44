/*
 * Fetches the Log window through WorkingWindowLog.GetInstance and selects one of its tab pages
 * before handing it back.
 */
namespace fenvatec.WorkingWindow
{
    // Log窓を生成するクラス
    public class WorkingWindowRALDEVIOProtLog
    {
        // Log窓を取得し、対象のタブを選択する
        public static WorkingWindow GetInstance()
        {
            WorkingWindowLog workingWindowLogInstance = WorkingWindowLog.GetInstance();
            // The tab is selected before the return, so callers get the window already showing
            // that page.
            SelectTabPage(workingWindowLogInstance);
            return workingWindowLogInstance;
        }

        private static void SelectTabPage(WorkingWindowLog workingWindowLogInstance)
        {
            workingWindowLogInstance.SelectTabPage("tabPageXRTProtLog");
        }
    }
}
