/// <summary>
/// Item subtype for food that adds a restore amount and a shelf number, both set by its
/// constructor.
/// </summary>
public class Food : Item {

	public Food( 
		string id, 
		string title, 
		int levelUnlock,
		int price,
		int restors,
		int shelf){

		this.ID = id;
		Title = title;
		LevelUnlock = levelUnlock;
		Price = price;
		Restors = restors;
		Shelf = shelf;
	}
		
	public int Restors{ get; set; }
	public int Shelf{ get; set; }
}
