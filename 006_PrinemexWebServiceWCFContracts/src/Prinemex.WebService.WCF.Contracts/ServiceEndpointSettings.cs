/*
 * Holds the binding and endpoint address for an endpoint. At construction it rewrites the address
 * so that its URI scheme matches the binding's scheme. Both values are read-only afterwards.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Prinemex.WebService.WCF.Contracts
{
    public class ServiceEndpointSettings
    {
        public Binding EndpointBinding
        {
            get
            {
                return _endpointBinding;
            }
        }

        public EndpointAddress EndpointAddress
        {
            get
            {
                return _endpointAddress;
            }
        }

        Binding _endpointBinding;
        EndpointAddress _endpointAddress;
        
        public ServiceEndpointSettings(Binding binding, EndpointAddress endpointAddress)
        {
            _endpointBinding = binding;
            _endpointAddress = endpointAddress;

            // Example: a binding with scheme https and an address with scheme http give a new
            // address with the same authority, path and query under https. A null value, an empty
            // binding scheme or matching schemes leave the address as given.
            if (_endpointBinding != null && 
                !string.IsNullOrEmpty(_endpointBinding.Scheme) && 
                _endpointAddress != null && 
                _endpointAddress.Uri != null && 
                _endpointBinding.Scheme != _endpointAddress.Uri.Scheme)
            {
                _endpointAddress = new EndpointAddress(string.Format("{0}://{1}{2}", _endpointBinding.Scheme, _endpointAddress.Uri.Authority,
                    _endpointAddress.Uri.PathAndQuery));
            }
        }
    }
}
