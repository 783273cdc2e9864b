/// <summary>
/// A draw result. syurui chooses the table, and indexNumber is the row in it.
/// </summary>
public class Gatya
{
	//種類
	public int syurui;
	//その種類の中のインデックス番号
	public int indexNumber;
}
