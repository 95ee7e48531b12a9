/*
 * Marks Mode-typed properties of some settings object with the name of an exchange entity.
 * ApplyMappers reads the marked properties by reflection and copies each value into the Mode of
 * the entity with that name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Quaretix.InShop.DataConnectors.Exceptions;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer {
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ExchangeEntityMapperAttribute : Attribute {

        public ExchangeEntityMapperAttribute() {
        }

        public ExchangeEntityMapperAttribute(string exchangeEntityName) {
            this.ExchangeEntityName = exchangeEntityName;
        }

        private string _exchangeEntityName;
        public string ExchangeEntityName {
            get { return _exchangeEntityName; }
            set { _exchangeEntityName = value; }
        }

        /// <summary>
        /// Apply mapper attribute values to exchange entities. Mode is set to Exchange entity by ExchangeEntity name.
        /// </summary>
        /// <param name="source">Source object of mapper attributes</param>
        /// <param name="items">Target exchange entites</param>
        public static void ApplyMappers(object source, IEnumerable<ExchangeEntity> items) {

            var mappers = new Dictionary<string, Mode>();
            ExchangeEntityMapperAttribute mapper;
            foreach (var propInfo in source.GetType().GetProperties()) {
                var attrib = propInfo.GetCustomAttributes(typeof(ExchangeEntityMapperAttribute), true);
                if (attrib.Length == 0) {
                    continue;
                }
                // Any marked property that is not of type Mode stops the whole run with
                // ExchangeEntityMapperException.
                if (propInfo.PropertyType != typeof(Mode))
                    throw new ExchangeEntityMapperException(string.Format(ExceptionsMessages.ExchangeEntityMapperExceptionPropertyInvalidType, propInfo.Name, typeof(Mode)));

                mapper = (ExchangeEntityMapperAttribute)attrib[0];

                // The key is the attribute's name, or the property name when that is empty.
                // Dictionary.Add throws ArgumentException if two properties map to the same entity
                // name.
                mappers.Add((string.IsNullOrEmpty(mapper.ExchangeEntityName) ? propInfo.Name : mapper.ExchangeEntityName), (Mode)propInfo.GetValue(source, new object[0]));
            }

            foreach (var exchangeEntity in items) {
                // Entities with no mapping keep their current Mode.
                if (mappers.ContainsKey(exchangeEntity.Name))
                    exchangeEntity.Mode = mappers[exchangeEntity.Name];
            }
        }
    }
}
