/*
 * Holds one master table's rows, filled from JSON by CommonCanvas.LoadTable.
 */
using System.Collections.Generic;

public class MasterTable<T>
{
    public List<T> All;
}
