/*
 * Conditions on a value: a Criteria is met when every criterion joined to it with And is met.
 */
using System.Collections.Generic;

namespace Belsavel.Core
{
    public interface ICriterion<T>
    {
        bool IsCriterionMet(T value);
    }

    public class Criteria<T> : ICriterion<T>
    {
        private List<ICriterion<T>> _criteria = new List<ICriterion<T>>();

        public Criteria<T> And(ICriterion<T> criterion)
        {
            _criteria.Add(criterion);
            return this;
        }

        public bool IsCriterionMet(T value)
        {
            return _criteria.TrueForAll(criterion => criterion.IsCriterionMet(value));
        }
    }
}
