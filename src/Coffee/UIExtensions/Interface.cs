/*
 * Small shared contracts: UI effects that share one parameter texture through a slot index, deep
 * cloning, string-keyed notifications carrying an untyped payload, and string-keyed value queries.
 */
namespace Coffee.UIExtensions
{
	/// <summary>
	/// Parameter texture interface.
	/// パラメータテクスチャインタフェース.
	/// </summary>
	public interface IParameterTexture
	{
		//================================
		// Public Members.
		// 公開メンバ.
		//================================
		/// <summary>
		/// Gets the parameter texture.
		/// パラメータテクスチャを取得します.
		/// </summary>
		/// <value>The parameter texture.</value>
		ParameterTexture ptex { get; }

		/// <summary>
		/// Gets or sets the index of the parameter texture.
		/// パラメータテクスチャのインデックスを取得/設定します.
		/// </summary>
		/// <value>The index of the parameter texture.</value>
		int parameterIndex{get; set;} 
	}
}


/// <summary>
/// The class constraint limits T to reference types, so each clone is returned as an object
/// reference.
/// </summary>
public interface IDeepClone<T> where T : class
{
    T Clone();
}

/// <summary>
/// The notify string selects the event and args carries whatever payload that event needs.
/// </summary>
public interface IListener
{
    void OnNotify(string notify, object args);
}

/// <summary>
/// The caller passes a string key and must cast the object that comes back.
/// </summary>
public interface IValueSender
{
    object OnGetValue(string valueType);
}
