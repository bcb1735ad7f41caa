/*
 * Each setter turns its record into one JSON string with LitJson's JsonMapper and passes it to
 * Debug.Log after the record's kind name. Awake stores the instance in self, which callers use, so
 * Awake must have run before any log is set.
 */
global using Loger;
using UnityEngine;
using LitJson;

namespace Loger
{
    /// <summary>
    /// Writes the game's log records, one JSON line each, tagged with their kind.
    /// </summary>
    public class Logment : MonoBehaviour
    {
        public static Logment self;

        void Awake()
        {
            self = this;
        }

        public void setCharge(ChargeLog log)
        {
            Debug.Log("ChargeLog " + JsonMapper.ToJson(log));
        }

        public void setConsumeLog(ConsumeLog log)
        {
            Debug.Log("ConsumeLog " + JsonMapper.ToJson(log));
        }

        public void setPageGoto(PageLog log)
        {
            Debug.Log("PageLog " + JsonMapper.ToJson(log));
        }

        public void setDeathLog(DeathLog log)
        {
            Debug.Log("DeathLog " + JsonMapper.ToJson(log));
        }
    }
}
