/*
 * Holds one result row count for a merge run; ActionProcess sets it to zero before processing.
 */
namespace ObroVik.AddIns.XLMergeTables.Actions {
  internal class ActionResult {
    public ActionResult() {
    }

    public int ResultRowsCount {
      get { return resultRowsCount; }
      set { resultRowsCount = value; }
    }
    private int resultRowsCount;

    public void Clear() {
      resultRowsCount = 0;
    }
  }
}
