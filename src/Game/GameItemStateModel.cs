/*
 * Defines the state data for game items, which reports the state name "GameItemState" and creates
 * fresh instances through Create, and binds the generic lockable state model to that data type.
 */
using ZenmeNia;

namespace Game
{
    public class GameItemStateData : TallenorLockableStateData
    {
        public GameItemStateData()
        {

        }

        public override string GetStateName()
        {
            return "GameItemState";
        }

        /// <summary>
        /// Factory override that returns a new, empty GameItemStateData each time it is called.
        /// </summary>
        public override TallenorLockableStateData Create()
        {
            GameItemStateData instance = new GameItemStateData();
            return instance;
        }
    }

    public class GameItemStateModel : TallenorLockableStateModel<GameItemStateData>
    {
        public GameItemStateModel()
        {

        }
    }
}
