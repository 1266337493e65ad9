/// <summary>
/// Plain data holder for a popup's type code, title index, button name and image URL.
/// </summary>
public class poppara{
		public int type;
		public int title_id;
		public string ButtonName;
		public string imageurl;
	}
