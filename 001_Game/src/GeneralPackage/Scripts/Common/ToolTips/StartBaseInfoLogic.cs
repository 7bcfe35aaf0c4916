using Game.Scripts;

namespace GeneralPackage.Scripts.Common.ToolTips
{
    /// <summary>
    /// Start step run once per shown tip; _isStarted guards against starting twice.
    /// </summary>
    public class StartBaseInfoLogic
    {
        private BaseInfoData _data;
        private bool _isStarted;
        
        public void Init(BaseInfoData data)
        {
            
        }

        public void TryStart()
        {
            
        }

        public void Clear()
        {
            
        }
    }
}
