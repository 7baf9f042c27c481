/*
 * Builds WCF service hosts and client channels from one binding and one address so both sides
 * match. Hosts register contract TMessage at the relative endpoint PIPE_NAME under the base URL,
 * and clients target that same full address. Each call builds a fresh binding.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace SyvoVan
{
    public class ConnectionHandler
    {
        private const string URL = "net.tcp://localhost:8000";
        private const string PIPE_NAME = "ObsaRex";

        public static Binding CreateBinding()
        {
            // Windows-authenticated, encrypted and signed transport; host and clients must agree
            // on these settings, hence one shared method.
            NetTcpBinding binding = new NetTcpBinding(SecurityMode.Transport);
            binding.Security.Transport.ClientCredentialType = TcpClientCredentialType.Windows;
            binding.Security.Transport.ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign;
            return binding;
        }
        public static EndpointAddress CreateEndpointAddress()
        {
            // Equals the host's base URL plus its relative endpoint name.
            return new EndpointAddress(URL + "/" + PIPE_NAME);
        }

        public static ServiceHost CreateServiceHost<T, TMessage>()
        {
            ServiceHost host = new ServiceHost(typeof(T), new Uri(URL));
            host.AddServiceEndpoint(typeof(TMessage), CreateBinding(), PIPE_NAME);
            return host;
        }

        public static ServiceHost CreateServiceHost<T, TMessage>(T handler)
        {
            // WCF requires a service passed as an instance to use InstanceContextMode.Single.
            ServiceHost host = new ServiceHost(handler, new Uri(URL));
            host.AddServiceEndpoint(typeof(TMessage), CreateBinding(), PIPE_NAME);
            return host;
        }

        public static T CreateDuplexChannel<T, TCallback>(TCallback implementation)
        {
            DuplexChannelFactory<T> factory;
            InstanceContext callback;
            // Calls made by the service on the callback contract are dispatched to implementation
            // through this context.
            callback = new InstanceContext(implementation);
            factory = new DuplexChannelFactory<T>(callback, CreateBinding(), CreateEndpointAddress());
            return factory.CreateChannel();
        }

        public static T CreateChannel<T>()
        {
            ChannelFactory<T> factory = new ChannelFactory<T>(CreateBinding(), CreateEndpointAddress());
            return factory.CreateChannel();
        }
    }
}
