/*
 * Generic envelope pairing an EventType string with a payload of type T.
 */
using Newtonsoft.Json;

namespace IXTEREN.Padrao.Modelos
{
    public class BaseWebHookIxteren<T>
    {
        public string EventType { get; set; }
        public T Data { get; set; }
    }
}
