/*
 * Starts one WCF service host per editing service under the base address taken from app settings,
 * prints each host's first address, then blocks the main thread forever so the hosts keep serving.
 * Open builds the list, and Host opens each service with a single BasicHttpBinding endpoint.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel;
using System.Threading;

namespace MinoTia.EVS.CTSEdit
{
    public static class Program
    {
        public static void Main()
        {
            foreach (ServiceHost host in Open(ConfigurationManager.AppSettings["BaseAddress"]))
                Console.WriteLine(host.BaseAddresses[0]);
            // Nothing closes the hosts; the process serves until it is killed.
            Thread.Sleep(Timeout.Infinite);
        }

        // One host a service, each at the base address followed by its endpoint name.
        public static List<ServiceHost> Open(string baseAddress)
        {
            // Plain string concatenation: a base ending in '/' gives '.../Concept', while a base
            // without it glues the name onto the last path segment.
            return new List<ServiceHost>
            {
                Host(typeof(CTSEditCodeSystem), typeof(ICTSEditCodeSytem), baseAddress + "CodeSystem"),
                Host(typeof(CTSEditConcept), typeof(ICTSEditConcept), baseAddress + "Concept"),
                Host(typeof(CTSEditAssociation), typeof(ICTSEditAssociation), baseAddress + "Association"),
                Host(typeof(CTSMapping), typeof(ICTSMapping), baseAddress + "Mapping"),
                Host(typeof(EditValueSet), typeof(IEditValueSet), baseAddress + "ValueSet"),
                Host(typeof(EditVocabularyDomain), typeof(IEditVocabularyDomain), baseAddress + "VocabularyDomain"),
            };
        }

        static ServiceHost Host(Type service, Type contract, string address)
        {
            var host = new ServiceHost(service, new Uri(address));
            // The empty relative address puts the endpoint exactly at the host's base URI.
            host.AddServiceEndpoint(contract, new BasicHttpBinding(), "");
            host.Open();
            return host;
        }
    }
}
