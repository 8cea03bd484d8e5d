/*
 * Data of one market zone: id, checkout flag, production, built flag and a list of
 * PeopleController.
 */
using System.Collections.Generic;
using Zaltanix.IdleMarket.People;

namespace Zaltanix.IdleMarket.Generators
{
    public class GeneratorModel
    {
        public string id;
        public bool isCheckout;
        public double production;
        public readonly List<PeopleController> queueCheckout = new List<PeopleController>();

        public bool IsBuilt { get; set; }
    }
}
