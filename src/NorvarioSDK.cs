/*
 * The publisher's SDK front: Init keeps the payment type (AppConst's store URLs read
 * m_IAPtype). Setting StartNetWorkCheck while the network is unreachable opens the
 * connection-failed dialog.
 */
using UnityEngine;

public class NorvarioSDK
{
	private static NorvarioSDK m_Instance;

	public static NorvarioSDK Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new NorvarioSDK();
			}
			return m_Instance;
		}
	}

	/// <summary>
	/// 支付类型
	/// </summary>
	public IAPTYPE m_IAPtype;

	private bool m_StartNetWorkCheck;

	/// <summary>
	/// 初始化，记下支付类型（canvas和isDebug在此版本中不用）
	/// </summary>
	public void Init(Canvas canvas, IAPTYPE iapType, bool isDebug)
	{
		m_IAPtype = iapType;
	}

	/// <summary>
	/// 开始网络检测：无网络时弹出连接失败窗口
	/// </summary>
	public bool StartNetWorkCheck
	{
		get { return m_StartNetWorkCheck; }
		set
		{
			m_StartNetWorkCheck = value;
			if (value && Application.internetReachability == NetworkReachability.NotReachable)
			{
				WindowManager.Instance.OpenWindow<Window_CW>(WindowName.Window_CW).ShowConnectionFailed();
			}
		}
	}
}
