/*
 * One second after Start, reads two settings from the Inspector-assigned DGParamManager and logs
 * the banner decision and current version.
 */
using Operation.DGParam.Manager;
using UnityEngine;
using UnityEngine.UI;

namespace Operation.DGParam
{
    public class Demo_DGParam : MonoBehaviour
    {
        public DGParamManager paramManager;

        private void Start()
        {
            // Invoke finds GetParamsTest by its string name, so renaming that method silently
            // stops this call.
            Invoke("GetParamsTest", 1);
        }

        private void GetParamsTest()
        {
            int showBanner = paramManager.GetParam_Int(DGParamsType.ShowBanner, 1);
            if (showBanner == 1)
            {
                Debug.Log("显示Banner");
            }
            else
            {
                Debug.Log("不显示Banner");
            }
            string version = paramManager.GetParam(DGParamsType.ZYVersion, "1.0");
            Debug.Log("当前版本:" + version);
        }
    }
}
