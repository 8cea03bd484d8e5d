using System.Collections.Generic;
using Zaltanix.IdleMarket.People;

namespace Zaltanix.IdleMarket.Cars
{
    public class CarModel
    {
        public string id;
        public bool isVIP;
        public readonly List<PeopleController> peopleInside = new List<PeopleController>();
    }
}
