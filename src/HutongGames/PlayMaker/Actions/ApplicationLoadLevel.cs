namespace HutongGames.PlayMaker.Actions {

    [ActionCategory("Application")]
    public class ApplicationLoadLevel:FsmStateAction {
        /// <summary>
        /// Scene name, read only when the state is entered.
        /// </summary>
        public FsmString name;
        #region Public Functions
        public ApplicationLoadLevel() {}
        #endregion
        #region PlayMaker Template Functions
        /// <summary>
        /// Reset the action variables
        /// </summary>
        public override void Reset(){
            name = null;
        }
		/// <summary>
		/// Called when an action state is entered 
		/// </summary>
        public override void OnEnter() {
            // Replaces the current scene, so objects not marked to persist are destroyed.
            UnityEngine.Application.LoadLevel(name.Value);
        }
        #endregion
    }
}
