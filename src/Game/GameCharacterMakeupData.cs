/*
 * One makeup pick of a video's dancer: its category and the index chosen within that category.
 */
using ZenmeNia;

namespace Game
{
	public class GameCharacterMakeupData
	{
		public TallenorMakeupCategory m_CurMakeupCategory;
		public int m_Index;

		public GameCharacterMakeupData(){
		}

		public GameCharacterMakeupData(TallenorMakeupCategory pCategory, int pIndex){
			m_CurMakeupCategory = pCategory;
			m_Index = pIndex;
		}
	}
}
