/*
 * Startup task that makes the "Market - Game" scene active, runs GameplaySystem.Init, and
 * completes only when Init's callback fires after visual data has loaded.
 */
using zaltanix.kernel;
using zaltanix.taskmanager;
using UnityEngine.SceneManagement;
using Zenject;

namespace Zaltanix.IdleMarket {
    public class TaskStartGame : Task {

        [Inject]
        private GameplaySystem _gameplaySystem;

        [Inject]
        private Kernel _kernel;

        protected override void DoStart() {
            SceneManager.SetActiveScene(SceneManager.GetSceneByName("Market - Game"));
            _gameplaySystem.Init(OnCompleteGameplaySystemInit);
        }

        void OnCompleteGameplaySystemInit()
        {
            Complete();
        }
    }
}
