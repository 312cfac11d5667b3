// Part of the stand-in back end, for Mono's WCF: its data-contract formatter fills a cache of
// serializers without a lock, so the first calls of an operation made at once on one client or
// host can break it. This operation behaviour has each formatter take one message at a time.
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Insurer.Analytics.Services
{
    public sealed class FormatterLock : IOperationBehavior, IClientMessageFormatter, IDispatchMessageFormatter
    {
        private IClientMessageFormatter _client;
        private IDispatchMessageFormatter _dispatch;

        /// <summary>Adds the lock to every operation of the endpoint, after the formatters are chosen.</summary>
        public static void Apply(ServiceEndpoint endpoint)
        {
            foreach (OperationDescription operation in endpoint.Contract.Operations)
                operation.Behaviors.Add(new FormatterLock());
        }

        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters) { }

        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
        {
            _client = clientOperation.Formatter;
            clientOperation.Formatter = this;
        }

        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
            _dispatch = dispatchOperation.Formatter;
            dispatchOperation.Formatter = this;
        }

        public void Validate(OperationDescription operationDescription) { }

        public Message SerializeRequest(MessageVersion messageVersion, object[] parameters)
        {
            lock (this) return Written(_client.SerializeRequest(messageVersion, parameters));
        }

        /// <summary>The formatter writes a body only when the message is sent; this writes it at once.</summary>
        private static Message Written(Message message)
        {
            return message.CreateBufferedCopy(int.MaxValue).CreateMessage();
        }

        public object DeserializeReply(Message message, object[] parameters)
        {
            lock (this) return _client.DeserializeReply(message, parameters);
        }

        public void DeserializeRequest(Message message, object[] parameters)
        {
            lock (this) _dispatch.DeserializeRequest(message, parameters);
        }

        public Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
        {
            lock (this) return Written(_dispatch.SerializeReply(messageVersion, parameters, result));
        }
    }
}
