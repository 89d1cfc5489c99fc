/*
 * Inserts, updates and deletes vocabulary domains, passed as index-aligned lists. The i-th name,
 * description and restricted domain belong together. Each batch runs inside Run, and every row is
 * checked with Require.
 */
using System.Collections.Generic;

namespace MinoTia.EVS.CTSEdit
{
    public class EditVocabularyDomain : CTSEditServiceBase, IEditVocabularyDomain
    {
        public void Insert(List<string> vocabularyDomain, List<string> description, List<string> restrictsDomain)
        {
            Run(ExceptionType.InvalidVocabularyDomain, () =>
            {
                Need(vocabularyDomain, description, restrictsDomain);
                // The loop bound comes only from the names list, and the other two lists are read
                // at the same index.
                for (int i = 0; i < vocabularyDomain.Count; i++)
                {
                    Require(!string.IsNullOrEmpty(vocabularyDomain[i]), ExceptionType.InvalidVocabularyDomain);
                    // NULLIF stores an empty restricts value as NULL, so "" means no restricted
                    // domain.
                    Exec("INSERT INTO vocabulary_domain VALUES (@0, @1, NULLIF(@2, ''))", vocabularyDomain[i], description[i], restrictsDomain[i]);
                }
            });
        }

        public void Udate(List<string> vocabularyDomain, List<string> descriptionNew, List<string> restrictsDomainNew)
        {
            Run(null, () =>
            {
                Need(vocabularyDomain, descriptionNew, restrictsDomainNew);
                for (int i = 0; i < vocabularyDomain.Count; i++)
                    Require(Exec("UPDATE vocabulary_domain SET description = @1, restricts_domain = NULLIF(@2, '') WHERE name = @0", vocabularyDomain[i], descriptionNew[i], restrictsDomainNew[i]) == 1);
            });
        }

        public void Delete(List<string> vocabularyDomain)
        {
            Run(null, () =>
            {
                // Each name must delete exactly one row, so unknown or repeated names fail.
                foreach (string domain in vocabularyDomain)
                    Require(Exec("DELETE FROM vocabulary_domain WHERE name = @0", domain) == 1);
            });
        }
    }
}
