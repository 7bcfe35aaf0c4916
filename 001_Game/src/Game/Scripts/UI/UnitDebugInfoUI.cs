/*
 * Panel that runs UpdateView once when it is initialised and again on every frame.
 */
using Game.Scripts.Clone;
using GeneralPackage.Scripts.UI;

namespace Game.Scripts.UI
{
    public class UnitDebugInfoUI : PanelUI
    {       
        private Unit _unit;

        protected override void OnInit()
        {
            base.OnInit();
            
            UpdateView();
        }

        private void Update()
        {
            UpdateView();
        }

        private void UpdateView()
        {
            
        }
    }
}
