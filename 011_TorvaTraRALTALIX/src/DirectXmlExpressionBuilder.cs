/*
 * Assembles a compiled delegate step by step from LINQ expression trees. Callers add statements,
 * parameters and local variables to three lists. Compile then wraps the variables and statements
 * into one block in append order and turns it into a lambda whose parameters follow the order they
 * were added. The helper methods push their generated statements onto the same list, so call order
 * is execution order, and the variable a helper returns is what later steps read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace TorvaTra.RALTALIX
{
    public class DirectXmlExpressionBuilder
    {
        /// <summary>
        /// Cached non-generic MoveNext; it also serves IEnumerator&lt;T&gt; enumerators because
        /// that interface extends IEnumerator.
        /// </summary>
        private static MethodInfo MethodInfoMoveNext = typeof(IEnumerator).GetMethod("MoveNext");
        /// <summary>
        /// Block statements in execution order; the last one supplies the block's value.
        /// </summary>
        private List<System.Linq.Expressions.Expression> _expressions = new List<System.Linq.Expressions.Expression>();
        /// <summary>
        /// Lambda parameters; their order fixes the compiled delegate's argument order.
        /// </summary>
        private List<System.Linq.Expressions.ParameterExpression> _parameters = new List<System.Linq.Expressions.ParameterExpression>();
        private List<System.Linq.Expressions.ParameterExpression> _variables = new List<System.Linq.Expressions.ParameterExpression>();
        public DirectXmlExpressionBuilder() { }
        public void AppendAssign(System.Linq.Expressions.Expression left, System.Linq.Expressions.Expression right)
        {
            _expressions.Add(System.Linq.Expressions.Expression.Assign(left, right));
        }

        public void AppendCondition(System.Linq.Expressions.ConditionalExpression conditionalExpression)
        {
            if (conditionalExpression == null) return;
            _expressions.Add(conditionalExpression);
        }
        /// <summary>
        /// Any null piece makes the call a silent no-op; both branches must share one type for
        /// Expression.Condition to accept them.
        /// </summary>
        public void AppendCondition(System.Linq.Expressions.Expression conditionExpression, System.Linq.Expressions.Expression ifTrueExpression, System.Linq.Expressions.Expression ifFalseExpression)
        {
            if(conditionExpression == null || ifTrueExpression == null || ifFalseExpression == null) return;
            AppendCondition(System.Linq.Expressions.Expression.Condition(conditionExpression, ifTrueExpression, ifFalseExpression));
        }

        public void AppendExpression(System.Linq.Expressions.Expression expression)
        {
            _expressions.Add(expression);
        }
        public void AppendParameters(System.Linq.Expressions.ParameterExpression expression)
        {
            _parameters.Add(expression);
        }
        public void AppendVariables(System.Linq.Expressions.ParameterExpression expression)
        {
            _variables.Add(expression);
        }

        public void AppendNewExpression(System.Linq.Expressions.NewExpression expression)
        {
            _expressions.Add(expression);
        }

        /// <summary>
        /// Registers the parameter at once, so each call adds one argument to the compiled
        /// delegate.
        /// </summary>
        public System.Linq.Expressions.ParameterExpression CreateParameter(Type type, string name = null)
        {
            var r = string.IsNullOrEmpty(name) ? System.Linq.Expressions.Expression.Parameter(type) : System.Linq.Expressions.Expression.Parameter(type, name);
            _parameters.Add(r);
            return r;
        }
        /// <summary>
        /// Emits a null-guarded read: a non-null instance has its property value converted into a
        /// fresh variable, and otherwise that variable is set to null. Null inputs emit nothing and
        /// return an object-typed null constant.
        /// </summary>
        public System.Linq.Expressions.Expression CreateGetProperty(System.Linq.Expressions.Expression instanceExpression, PropertyInfo propertyInfo)
        {
            if (instanceExpression == null || propertyInfo == null) return System.Linq.Expressions.Expression.Constant(null);
            var returnVariable = CreateVariable(propertyInfo.PropertyType);
            AppendCondition(System.Linq.Expressions.Expression.NotEqual(instanceExpression, System.Linq.Expressions.Expression.Constant(null, instanceExpression.Type)),
                System.Linq.Expressions.Expression.Assign(returnVariable, System.Linq.Expressions.Expression.Convert(System.Linq.Expressions.Expression.Property(instanceExpression, propertyInfo), returnVariable.Type)),
                System.Linq.Expressions.Expression.Assign(returnVariable, System.Linq.Expressions.Expression.Constant(null, returnVariable.Type)));
            return returnVariable;
        }
        /// <summary>
        /// Each argument type becomes an unnamed lambda parameter, so the delegate takes the
        /// constructor arguments in argTypes order, and null argTypes selects the parameterless
        /// constructor. If no constructor matches, GetConstructor returns null and Expression.New
        /// throws.
        /// </summary>
        public System.Linq.Expressions.Expression CreateNewInstance(Type type, Type[] argTypes)
        {
            var types = argTypes ?? new Type[0];
            var ctor = type.GetConstructor(types);
            var exps = types.Select(o => System.Linq.Expressions.Expression.Parameter(o)).ToArray();
            foreach (var exp in exps)
            {
                AppendParameters(exp);
            }
            var r = System.Linq.Expressions.Expression.New(ctor, exps);
            AppendNewExpression(r);
            return r;
        }

        /// <summary>
        /// Expression.New(type) needs a public parameterless constructor or a value type.
        /// </summary>
        public System.Linq.Expressions.ParameterExpression CreateInitializeVariable(Type type, string name = null)
        {
            return CreateVariable(type, System.Linq.Expressions.Expression.New(type), name);
        }

        /// <summary>
        /// The variable may be widened to Nullable, so the value is always converted. When the
        /// value's type differs from the requested type, the value is boxed and null-checked first,
        /// and a null source then yields null. Example: type int with an object value assigns
        /// Convert(value, int?) only when the object is non-null.
        /// </summary>
        public System.Linq.Expressions.ParameterExpression CreateVariable(Type type, System.Linq.Expressions.Expression valueExpression, string name = null)
        {
            var exp = CreateVariable(type, name);
            if(valueExpression == null || valueExpression.Type == null )
            {
                this.AppendAssign(exp, System.Linq.Expressions.Expression.Constant(null, exp.Type));
            }
            else if(valueExpression.Type != type)
            {
                //直接转换将会出ERROR
                AppendCondition(
                    System.Linq.Expressions.Expression.NotEqual(System.Linq.Expressions.Expression.Convert(valueExpression, typeof(object)), System.Linq.Expressions.Expression.Constant(null)),
                    System.Linq.Expressions.Expression.Assign(exp, System.Linq.Expressions.Expression.Convert(valueExpression, exp.Type)),
                    System.Linq.Expressions.Expression.Assign(exp, System.Linq.Expressions.Expression.Constant(null, exp.Type)));
            }
            else
            {
                AppendAssign(exp, System.Linq.Expressions.Expression.Convert(valueExpression, exp.Type));
            }
            return exp;
        }

        public System.Linq.Expressions.ParameterExpression CreateVariable(Type type, string name = null)
        {
            System.Linq.Expressions.ParameterExpression r;
            Type valueType = type;
            if (valueType == null) return null;
            // Wraps value types so the variable can hold null: int becomes int?, while int? and
            // reference types stay as they are.
            if (valueType.IsValueType && Nullable.GetUnderlyingType(valueType) == null)
            {
                valueType = typeof(Nullable<>).MakeGenericType(valueType);
            }
            r = string.IsNullOrEmpty(name) ? System.Linq.Expressions.Expression.Variable(valueType) : System.Linq.Expressions.Expression.Variable(valueType, name);
            _variables.Add(r);
            return r;
        }
        /// <summary>
        /// Nothing is emitted if either expression is null or the collection type lacks
        /// IEnumerable.
        /// </summary>
        public void CreateForEach(System.Linq.Expressions.Expression collectionExpression, System.Linq.Expressions.Expression loopContentExpression, System.Linq.Expressions.ParameterExpression loopVariableExpression = null)
        {
            if (collectionExpression == null || loopContentExpression == null ) return;
            var collectionType = collectionExpression.Type;
            if (collectionType.GetInterface(typeof(IEnumerable).Name, true) == null) return;
            if (loopVariableExpression == null)
            {
                // The element type comes from the first generic argument or the array element
                // type: List<string> and string[] both give string.
                var elementType = collectionType.IsGenericType ? collectionType.GetGenericArguments().FirstOrDefault() : collectionType.GetElementType();
                if (elementType == null) return;
                loopVariableExpression = System.Linq.Expressions.Expression.Parameter(elementType, "loopVar");
            }
            var loopElementType = loopVariableExpression.Type;
            var varIEnumerateType = typeof(IEnumerable<>).MakeGenericType(loopElementType);
            var varIEnumerator = typeof(IEnumerator<>).MakeGenericType(loopElementType);
            // The enumerator is fetched once, before the loop, into a block variable through
            // IEnumerable<T>.GetEnumerator.
            var enumeratorVariable = CreateVariable(varIEnumerator,
                System.Linq.Expressions.Expression.Call(collectionExpression, varIEnumerateType.GetMethod("GetEnumerator")));
            var moveNextCall = System.Linq.Expressions.Expression.Call(enumeratorVariable, MethodInfoMoveNext);
            var breakLabel = System.Linq.Expressions.Expression.Label("LoopBreak");
            // Each pass calls MoveNext. On true it opens an inner block that scopes the loop
            // variable, assigns Current and runs the content; on false it breaks out. The content
            // sees the element only if it was built on the same loopVariableExpression that is
            // passed in.
            var loop = System.Linq.Expressions.Expression.Loop(
                    System.Linq.Expressions.Expression.IfThenElse(
                        System.Linq.Expressions.Expression.Equal(moveNextCall, System.Linq.Expressions.Expression.Constant(true)),
                        System.Linq.Expressions.Expression.Block(new[] { loopVariableExpression }, new[] {
                                System.Linq.Expressions.Expression.Assign(loopVariableExpression, System.Linq.Expressions.Expression.Property(enumeratorVariable, "Current")),
                                loopContentExpression    
                        }),
                        System.Linq.Expressions.Expression.Break(breakLabel)),
                   breakLabel);
            AppendExpression(loop);
        }
        /// <summary>
        /// Expression.Block needs at least one statement, and T must be a delegate type whose
        /// parameters match the collected list. The lists are never cleared, so a second Compile
        /// includes everything appended so far.
        /// </summary>
        public T Compile<T>()
        {
            var body = System.Linq.Expressions.Expression.Block(_variables, _expressions);
            var linqExpression = System.Linq.Expressions.Expression.Lambda<T>(body, _parameters);
            return linqExpression.Compile();
        }
    }
}
