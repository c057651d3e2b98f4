/*
 * Stand-in for Coddee's data layer and its REST repositories (no registry serves Coddee). The
 * repositories do real HTTP: GET {ApiUrl}{controller}/{action}?key=value and POST a JSON body.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Coddee.AppBuilder;
using Coddee.Exceptions;
using Newtonsoft.Json;

namespace Coddee.Data
{
    public interface IRepository
    {
    }

    public interface ICRUDRepository<TModel, TKey> : IRepository where TModel : IUniqueObject<TKey>
    {
        Task<IEnumerable<TModel>> GetItems();
    }

    /// <summary>
    /// Marks a repository's interface; nothing reads it here, RESTInitializerConfig registers them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RepositoryAttribute : Attribute
    {
        public RepositoryAttribute(Type implementedRepository, bool singleton)
        {
        }
    }
}

namespace Coddee.Data.REST
{
    public class RESTInitializerConfig
    {
        public RESTInitializerConfig(string apiUrl, KeyValuePair<Type, Type>[] repositories, bool registerRepositories)
        {
            ApiUrl = apiUrl;
            Repositories = repositories;
            RegisterRepositories = registerRepositories;
        }

        public string ApiUrl { get; }
        public KeyValuePair<Type, Type>[] Repositories { get; }
        public bool RegisterRepositories { get; }

        /// <summary>
        /// Adds the time to each GET so that no cache answers it.
        /// </summary>
        public bool AddTimestampToRequests { get; set; }
    }

    public static class RESTApplicationBuilderExtensions
    {
        /// <summary>
        /// Creates each REST repository of the config and registers it under its interface.
        /// </summary>
        public static TBuilder WithREST<TBuilder>(this TBuilder builder, Func<IContainer, RESTInitializerConfig> createConfig)
            where TBuilder : ApplicationBuilder
        {
            var config = createConfig(builder.Container);
            if (config.RegisterRepositories)
            {
                foreach (var repository in config.Repositories)
                {
                    var implementation = (RESTRepositoryBase)Activator.CreateInstance(repository.Value);
                    implementation.Config = config;
                    builder.Container.RegisterInstance(repository.Key, implementation);
                }
            }
            return builder;
        }
    }

    public class RESTRepositoryBase : IRepository
    {
        private static readonly HttpClient Http = new HttpClient();

        internal RESTInitializerConfig Config { get; set; }

        protected KeyValuePair<string, string> KeyValue(string key, object value)
        {
            return new KeyValuePair<string, string>(key, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        protected async Task<T> Get<T>(string controller, string action, params KeyValuePair<string, string>[] parameters)
        {
            var query = parameters.ToList();
            if (Config.AddTimestampToRequests)
                query.Add(KeyValue("timestamp", DateTime.UtcNow.Ticks));
            var url = $"{Config.ApiUrl}{controller}/{action}";
            if (query.Count > 0)
                url += "?" + string.Join("&", query.Select(e => $"{e.Key}={Uri.EscapeDataString(e.Value)}"));
            return JsonConvert.DeserializeObject<T>(await Send(new HttpRequestMessage(HttpMethod.Get, url)));
        }

        protected Task Post(string controller, string action, object body)
        {
            return Send(new HttpRequestMessage(HttpMethod.Post, $"{Config.ApiUrl}{controller}/{action}")
            {
                Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json")
            });
        }

        private static async Task<string> Send(HttpRequestMessage request)
        {
            using (var response = await Http.SendAsync(request))
            {
                var content = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                    throw new APIException($"{request.Method} {request.RequestUri}: {(int)response.StatusCode} {content}");
                return content;
            }
        }
    }

    public class RESTRepositoryBase<TModel, TKey> : RESTRepositoryBase where TModel : IUniqueObject<TKey>
    {
    }

    public class CRUDRESTRepositoryBase<TModel, TKey> : RESTRepositoryBase<TModel, TKey>, ICRUDRepository<TModel, TKey>
        where TModel : IUniqueObject<TKey>
    {
        private readonly string _controller;

        public CRUDRESTRepositoryBase(string controller)
        {
            _controller = controller;
        }

        public Task<IEnumerable<TModel>> GetItems()
        {
            return GetFromController<IEnumerable<TModel>>("GetItems");
        }

        protected Task<T> GetFromController<T>(string action)
        {
            return Get<T>(_controller, action);
        }

        protected Task<T> GetFromController<T>(KeyValuePair<string, string> parameter, string action)
        {
            return Get<T>(_controller, action, parameter);
        }
    }
}
