// Stand-in for the platform's service locator (VALRELIO.Runtime.Biz.Service), which can't be had.
using System;
using System.Collections.Generic;
using VALRELIO.Org.Services;

namespace VALRELIO.Runtime.Biz.Service
{
    public static class ServiceFactory
    {
        private static readonly Dictionary<Type, object> Services = new Dictionary<Type, object>
        {
            { typeof(IOrgObjectService), new OrgObjectService() }
        };

        public static T GetService<T>()
        {
            return (T)Services[typeof(T)];
        }
    }
}
