using UnityEngine;

/// <summary>
/// 表計算シートから書き出したデータの基底.
/// </summary>
public class DataClassBase : ScriptableObject
{
}
