/*
 * Builds WCF client settings from a service name. "LoggingService" gives the binding name
 * BasicHttpBinding_ILoggingService and the address RootServiceUrl followed directly by
 * "LoggingService.svc", with no separator inserted and no address headers.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Insurer.Analytics.Infrastructure
{
    public static class ServiceHelper
    {
        public static string GetBasicHttpBinding(string serviceName)
        {
            return "BasicHttpBinding_I" + serviceName;
        }

        public static EndpointAddress GetEndPointAddress(string serviceName)
        {
            return new EndpointAddress(new Uri(string.Format("{0}{1}.svc", InitParamsHelper.RootServiceUrl, serviceName), UriKind.Absolute), new AddressHeader[0]);
        }
    }
}
