using System.Collections.Generic;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// One role's saved progress. rankData holds only the rivals, most fans first; the player is
	/// never in it.
	/// </summary>
	public class GameRoleDB
	{
		// Internal so LitJson, which writes every public field, does not save it with each role.
		internal static readonly string[] GamePlayersName = new string[]{
			"Ace", "Blaze", "Skye", "Rocket", "Nova", "Jazz", "Echo", "Flash", "Pixie", "Rex", "Ziggy",
			"Luna", "Max", "Coco", "Dash", "Ruby", "Milo", "Jade", "Toby", "Indie", "Kiki", "Bolt",
			"Zara", "Finn", "Lola", "Rio", "Storm", "Poppy", "Remy", "Tess", "Juno", "Kai", "Vera",
			"Ollie", "Mia", "Jett", "Nell", "Boomer", "Ivy", "Rusty", "Lexi", "Ozzy", "Bella", "Hugo",
			"Fern", "Duke", "Cleo", "Skipper", "Penny", "Axel", "Roxy", "Sonny", "Gigi", "Brody", "Willa",
			"Chase", "Dot", "Leo", "Hazel", "Spike", "Bonnie", "Koda", "Lulu", "Nico", "Tilly", "Ryder",
			"Sage", "Benji", "Mabel", "Flint", "Daisy", "Rollo", "Nina", "Otis", "Pip", "Cruz", "Mira",
			"Ty", "Goldie", "Jinx", "Zoe", "Buzz", "Maple", "Quinn", "Sunny", "Lenny", "Birdie", "Crash",
			"Amber", "Zed", "Piper", "Rowan", "Kit", "Dizzy", "Opal", "Scout", "Fizz", "Neo", "Marley"
		};

		public GameRoleID roleID;
		public string name = "Player";
		public int fans;
		public int level = 100;
		public int cacheLevel = 100;
		public List<GameRankItemData> rankData = new List<GameRankItemData> ();

		public int cacheStarNum;
		public int curStarNum;
		public List<SceneStar> hadNewStarList = new List<SceneStar> ();
		public Dictionary<string, int> sceneStars = new Dictionary<string, int> ();
		public Dictionary<string, int> sceneFinishCounts = new Dictionary<string, int> ();

		public int eyeball;
		public int eyebrow;
		public int skincolor;
		public int facesize;
		public int eyesize;
		public int nosesie;
		public int mouthsize;
		public int hairColorIndex;

		public float stylelevel = 1;
		public float fitnesslevel = 1;
		public float dancelevel = 1;

		public SkateboardItemData BoardItemData = new SkateboardItemData ();

		public GameRoleDB(){
		}

		/// <summary>
		/// Rivals get (99-i)^2*7/3 fans: 22869 at the top, 2100 at index 69 and 2 at the bottom,
		/// so the FTUE fans climb the board step by step.
		/// </summary>
		public GameRoleDB(GameRoleID pRoleID){
			roleID = pRoleID;
			for (int i = 0; i < GamePlayersName.Length; i++) {
				GameRankItemData _item = new GameRankItemData ();
				_item.name = GamePlayersName [i];
				_item.fans = (99 - i) * (99 - i) * 7 / 3;
				rankData.Add (_item);
			}
		}

		/// <summary>
		/// The wallet is the GLD currency; every role shows the same amount.
		/// </summary>
		public int coins{
			get{ return TallenorRoot.GetInstance<GameGLDControl> ().RoleProfileUnit.MainRoleCurrencyAmount; }
		}

		/// <summary>
		/// Counts the star and the finished run for the scene and queues the star to fly on the map.
		/// </summary>
		public void AddSceneStar(TallenorSceneID pSceneID){
			string _key = pSceneID.ToString ();
			sceneStars [_key] = GetSceneStar (pSceneID) + 1;
			sceneFinishCounts [_key] = GetSceneFinishCount (pSceneID) + 1;

			SceneStar _newStar = hadNewStarList.Find (match => match.sceneid == pSceneID);
			if (_newStar == null) {
				_newStar = new SceneStar ();
				_newStar.sceneid = pSceneID;
				hadNewStarList.Add (_newStar);
			}
			_newStar.starcount++;
		}

		public int GetSceneStar(TallenorSceneID pSceneID){
			int _result;
			sceneStars.TryGetValue (pSceneID.ToString (), out _result);
			return _result;
		}

		public int GetSceneFinishCount(TallenorSceneID pSceneID){
			int _result;
			sceneFinishCounts.TryGetValue (pSceneID.ToString (), out _result);
			return _result;
		}

		/// <summary>
		/// After a contest the stars start again from zero, so the contest door locks again.
		/// </summary>
		public void ClearSceneStar(){
			sceneStars.Clear ();
			hadNewStarList.Clear ();
			curStarNum = 0;
			cacheStarNum = 0;
		}
	}
}
