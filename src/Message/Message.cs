/*
 * Serializable data container. ClassList keeps an array of InnerClass entries, each holding a
 * class name and a score, for Unity to serialize.
 */
using System;
using UnityEngine;

namespace Message
{
    // (参考) Unity + NGUIで作る日本語表示に対応した多言語リソース読み込み
    class ClassListImporterUtil
    {
        public static readonly string KEY_WORD = "メッセージ";
    }

    public class ClassList : DataClassBase
    {
        [SerializeField]
        InnerClass[] m_Param;

        public InnerClass[] Param
        {
            // Param hands out the same array, so callers can modify entries in place.
            get { return this.m_Param; }
        }

        [Serializable]
        public class InnerClass
        {
            [SerializeField]
            string m_ClassName = string.Empty;
            [SerializeField]
            int m_Score;
            public string ClassName
            {
                get { return this.m_ClassName; }
                set { this.m_ClassName = value; }
            }
            public int Score
            {
                get { return this.m_Score; }
                set { this.m_Score = value; }
            }
        }
    }
}
