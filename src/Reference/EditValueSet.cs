/*
 * Maintains value sets: their descriptors, explicit code references, inclusions of other value
 * sets, and bindings to vocabulary domains under a context. Operations that can change what a
 * value set contains go through Change, which runs them and then recomputes every stored expansion
 * in the same transaction. Descriptor updates, domain bindings and ReExpandValueSet call Run
 * directly. Codes and Change pass on the public method's name, so Run finds the right interface
 * method and its declared faults.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MinoTia.EVS.CTSMAPI;
using static MinoTia.EVS.CTSEdit.ExceptionType;

namespace MinoTia.EVS.CTSEdit
{
    public class EditValueSet : CTSEditServiceBase, IEditValueSet
    {
        public void InsertValueSet(List<ValueSetDescriptor> valueSet, List<string> basedOnCodeSystem_ID, List<bool> allCodes, List<string> definingExpression, List<string> description)
        {
            Change(() =>
            {
                Need(valueSet, basedOnCodeSystem_ID, allCodes, definingExpression, description);
                for (int i = 0; i < valueSet.Count; i++)
                {
                    // The id must be non-empty and not yet used.
                    Require(!string.IsNullOrEmpty(valueSet[i].valueSet_id) && !Stored(valueSet[i].valueSet_id), InvalidValueSet_ID);
                    Require(!string.IsNullOrEmpty(valueSet[i].valueSet_name), InvalidValueSet_Name);
                    // With no base code system, allCodes must be false; with one, that system must
                    // be stored. Example: a base of "" with allCodes true fails as
                    // InvalidCodeSystem_ID.
                    Require(string.IsNullOrEmpty(basedOnCodeSystem_ID[i]) ? !allCodes[i] : CodeSystemStored(basedOnCodeSystem_ID[i]), InvalidCodeSystem_ID);
                    // NULLIF stores an empty base code system as NULL.
                    Exec("INSERT INTO value_set VALUES (@0, @1, NULLIF(@2, ''), @3, @4, @5)", valueSet[i].valueSet_id, valueSet[i].valueSet_name, basedOnCodeSystem_ID[i], allCodes[i], definingExpression[i], description[i]);
                }
            });
        }

        // Name, expression and description take no part in an expansion.
        public void UpdateValueSet(List<ValueSetDescriptor> valueSet, List<string> definingExpression, List<string> description)
        {
            Run(null, () =>
            {
                Need(valueSet, definingExpression, description);
                // An id that matches no row fails through Require with no type, which gives
                // UnexpectedError.
                for (int i = 0; i < valueSet.Count; i++)
                    Require(Exec("UPDATE value_set SET name = @1, defining_expression = @2, description = @3 WHERE id = @0", valueSet[i].valueSet_id, valueSet[i].valueSet_name, definingExpression[i], description[i]) == 1);
            });
        }

        public void DeleteValueSet(List<ValueSetDescriptor> valueSetID)
        {
            Change(() =>
            {
                // Each id must delete exactly one row, and Change then expands every value set
                // again.
                foreach (ValueSetDescriptor valueSet in valueSetID)
                    Require(Exec("DELETE FROM value_set WHERE id = @0", valueSet.valueSet_id) == 1, InvalidValueSet);
            });
        }

        public void ReExpandValueSet(string valueSetId)
        {
            Run(null, () =>
            {
                // Only this value set's expansion is recomputed. Value sets that include it keep
                // their stored rows until a later expansion.
                Require(Stored(valueSetId), InvalidValueSet_ID);
                Expand(valueSetId);
            });
        }

        public void InsertValueSet_CodeReferece(ValueSetDescriptor valueSet, List<ValueSetCodeReference> codes, List<bool> isHeadCode)
        {
            // Codes checks that the value set exists and pairs codes with flags. Each concept must
            // be stored before its reference is inserted.
            Codes(valueSet, codes, isHeadCode, (code, isHead) =>
            {
                Require(ConceptStored(code.codeSystem_id, code.concept_code), InvalidConceptCode);
                Exec("INSERT INTO vs_code_ref VALUES (@0, @1, @2, @3)", valueSet.valueSet_id, code.codeSystem_id, code.concept_code, isHead);
            });
        }

        public void UpdateValueSet_CodeReference(ValueSetDescriptor valueSet, List<ValueSetCodeReference> codes, List<bool> isHeadCode)
        {
            // Only the head flag changes, and exactly one reference must match.
            Codes(valueSet, codes, isHeadCode, (code, isHead) => Require(Exec("UPDATE vs_code_ref SET is_head = @3 WHERE vs_id = @0 AND cs_id = @1 AND code = @2",
                valueSet.valueSet_id, code.codeSystem_id, code.concept_code, isHead) == 1, InvalidConceptCode));
        }

        public void DeleteValueSet_CodeReference(ValueSetDescriptor valueSet, List<string> codes)
        {
            // Deletes by code alone, in any code system, and at least one row must go. codes is
            // passed twice, so the pairing check always holds.
            Codes(valueSet, codes, codes, (code, same) => Require(Exec("DELETE FROM vs_code_ref WHERE vs_id = @0 AND code = @1", valueSet.valueSet_id, code) > 0, InvalidConceptCode));
        }

        public void InsertValueSet_ValueSetReferece(ValueSetDescriptor valueSet, List<ValueSetConstructor> valueSetReference)
        {
            // Adds the references next to the ones already stored.
            Change(() => Include(valueSet, valueSetReference, false));
        }

        public void UpdateValueSet_ValueSetReference(ValueSetDescriptor valueSet, List<ValueSetConstructor> valueSetReference)
        {
            // Replaces all of the set's references with the given list.
            Change(() => Include(valueSet, valueSetReference, true));
        }

        public void DeleteValueSet_ValueSetReference(ValueSetDescriptor valueSet, List<ValueSetConstructor> valueSetReference)
        {
            Change(() =>
            {
                Need(valueSet, valueSetReference);
                // Each reference must delete exactly one row.
                foreach (ValueSetConstructor included in valueSetReference)
                    Require(Exec("DELETE FROM vs_vs_ref WHERE vs_id = @0 AND ref_id = @1", valueSet.valueSet_id, included.valueSet_id) == 1, InvalidValueSet);
            });
        }

        public void InsertVocabularyDomain_ValueSet(List<ValueSetDescriptor> valueSet, List<string> vocabularyDomain, List<string> context)
        {
            Run(null, () =>
            {
                Need(valueSet, vocabularyDomain, context);
                // Each index binds one value set to one domain under one context.
                for (int i = 0; i < valueSet.Count; i++)
                    Bind(valueSet[i], vocabularyDomain[i], context[i]);
            });
        }

        public void UpdateVocabularyDomain_ValueSet(List<ValueSetDescriptor> valueSet, List<string> vocabularyDomain, List<string> context, List<ValueSetDescriptor> valueSetOld, List<string> contextOld)
        {
            Run(null, () =>
            {
                Need(valueSet, vocabularyDomain, context, valueSetOld, contextOld);
                for (int i = 0; i < valueSet.Count; i++)
                {
                    // The old binding is removed before the new one is added, so keeping the same
                    // context does not collide with itself. Both steps use the same domain.
                    Unbind(valueSetOld[i], vocabularyDomain[i], contextOld[i]);
                    Bind(valueSet[i], vocabularyDomain[i], context[i]);
                }
            });
        }

        public void DeleteVocabularyDomain_ValueSet(List<ValueSetDescriptor> valueSet, List<string> vocabularyDomain, List<string> context)
        {
            Run(null, () =>
            {
                Need(valueSet, vocabularyDomain, context);
                for (int i = 0; i < valueSet.Count; i++)
                    Unbind(valueSet[i], vocabularyDomain[i], context[i]);
            });
        }

        // An operation after which every value set is expanded again.
        void Change(Action operation, [CallerMemberName] string name = null)
        {
            // name is passed on so that Run serves the public method that called Change, not
            // Change itself.
            Run(null, () => { operation(); Expand(null); }, name);
        }

        /// <summary>
        /// The value set must exist, and codes and isHeadCode pair by index.
        /// </summary>
        void Codes<T, U>(ValueSetDescriptor valueSet, List<T> codes, List<U> isHeadCode, Action<T, U> action, [CallerMemberName] string name = null)
        {
            Change(() =>
            {
                Need(valueSet, codes, isHeadCode);
                Require(Stored(valueSet.valueSet_id), InvalidValueSet);
                for (int i = 0; i < codes.Count; i++)
                    action(codes[i], isHeadCode[i]);
            }, name);
        }

        void Include(ValueSetDescriptor valueSet, List<ValueSetConstructor> valueSetReference, bool replace)
        {
            Need(valueSet, valueSetReference);
            Require(Stored(valueSet.valueSet_id), InvalidValueSet);
            // In replace mode every current reference is removed first, so the duplicate check
            // below compares only against references added from the new list.
            if (replace) Exec("DELETE FROM vs_vs_ref WHERE vs_id = @0", valueSet.valueSet_id);
            foreach (ValueSetConstructor included in valueSetReference)
            {
                Require(Stored(included.valueSet_id), InvalidValueSet);
                // A set may not include itself or include the same set twice. Each reference is
                // inserted before the next is checked, so repeats within the list are caught too.
                Require(included.valueSet_id != valueSet.valueSet_id && !Exists("SELECT 1 FROM vs_vs_ref WHERE vs_id = @0 AND ref_id = @1", valueSet.valueSet_id, included.valueSet_id), ValueSetAlreadyIncluded);
                Exec("INSERT INTO vs_vs_ref VALUES (@0, @1)", valueSet.valueSet_id, included.valueSet_id);
            }
        }

        /// <summary>
        /// The domain must exist, the context must be non-empty, and the domain and context must
        /// not already be bound to any value set.
        /// </summary>
        void Bind(ValueSetDescriptor valueSet, string vocabularyDomain, string context)
        {
            Require(Stored(valueSet.valueSet_id), InvalidValueSet);
            Require(Exists("SELECT 1 FROM vocabulary_domain WHERE name = @0", vocabularyDomain), InvalidVocabularyDomain);
            Require(!string.IsNullOrEmpty(context), InvalidVocabularyDomain_Context);
            Require(!Exists("SELECT 1 FROM domain_value_set WHERE domain = @0 AND context = @1", vocabularyDomain, context), InvalidValueSet_Domain_Context);
            Exec("INSERT INTO domain_value_set VALUES (@0, @1, @2)", vocabularyDomain, context, valueSet.valueSet_id);
        }

        void Unbind(ValueSetDescriptor valueSet, string vocabularyDomain, string context)
        {
            // Exactly one binding must match the domain, the context and the value set.
            Require(Exec("DELETE FROM domain_value_set WHERE domain = @0 AND context = @1 AND vs_id = @2", vocabularyDomain, context, valueSet.valueSet_id) == 1, InvalidValueSet_Domain_Context);
        }

        bool Stored(string valueSetId)
        {
            return Exists("SELECT 1 FROM value_set WHERE id = @0", valueSetId);
        }
    }
}
