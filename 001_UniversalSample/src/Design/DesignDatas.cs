/*
 * Builds fixed sample data for designer views. GetClassList creates five classes with names and
 * descriptions, then distributes the people from GetPeople among them.
 */
using System.Collections.Generic;
using System.Linq;
using UniversalSample.Models;

namespace UniversalSample.Design
{
    public class DesignDatas
    {
        public static IList<ClassM> GetClassList()
        {
            var list = new List<ClassM>();
            list.Add(new ClassM
            {
                Name = "Windows 8",
                Description = "Windows 8 education",
            });
            list.Add(new ClassM
            {
                Name = "Windows Phone 8",
                Description = "Windows Phone 8 education"
            });
            list.Add(new ClassM
            {
                Name = "XNA",
                Description = "XNA Programming education"
            });
            list.Add(new ClassM
            {
                Name = "WPF",
                Description = "WPF education"
            });
            list.Add(new ClassM
            {
                Name = "Silverlight",
                Description = "Silverlight education"
            });

            // The people list is fetched once, and list[0] receives that same list instance rather
            // than a copy.
            var people = GetPeople();

            list[0].People = people;
            // Take(n) keeps the first n people, so classes 1, 2 and 3 get 4, 3 and 2 people in new
            // lists; list[4] keeps the empty list from the ClassM constructor.
            list[1].People = people.Take(4).ToList();
            list[2].People = people.Take(3).ToList();
            list[3].People = people.Take(2).ToList();

            return list;
        }

        public static IList<PersonM> GetPeople()
        {
            var list = new List<PersonM>();
            // Ages step by 11 from 11 to 55, and Sex alternates between true and false.
            list.Add(new PersonM { Name = "member01", Age = 11, Sex = true });
            list.Add(new PersonM { Name = "member02", Age = 22, Sex = false });
            list.Add(new PersonM { Name = "member03", Age = 33, Sex = true });
            list.Add(new PersonM { Name = "member04", Age = 44, Sex = false });
            list.Add(new PersonM { Name = "member05", Age = 55, Sex = true });

            return list;
        }
    }
}
