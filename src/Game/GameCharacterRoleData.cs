/*
 * One home-category pick of a video's dancer: the category and the index chosen in it.
 */
namespace Game
{
	public class GameCharacterRoleData
	{
		public GameHomeCategory m_CurHomeCategory;
		public int m_Index;

		public GameCharacterRoleData(){
		}

		public GameCharacterRoleData(GameHomeCategory pCategory, int pIndex){
			m_CurHomeCategory = pCategory;
			m_Index = pIndex;
		}
	}
}
