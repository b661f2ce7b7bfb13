/*
 * A System.Reflection Binder that chooses members by exact type equality instead of by conversion.
 * The constructors can set a required return type and generic arguments. A non-empty generic
 * argument array switches the binder to generic mode: only generic method definitions are
 * considered, and each one is closed over those arguments before its parameters are compared. Each
 * bind or select method walks the candidates in order and returns the first match, or null if none
 * fits. ChangeType wraps Convert.ChangeType, and ReorderArgumentArray does nothing.
 */
using System;
using System.Reflection;
using System.Globalization;

    internal sealed class ReflectionBinder : Binder
    {
        private Type returnType;
        private Type[] genericArguments;

        /// <summary>
        /// This is true only when a non-empty genericArguments array was given. The other
        /// constructors leave it false, so those binders accept only non-generic methods.
        /// </summary>
        private bool isGeneric;

        public ReflectionBinder()
        {
        }

        public ReflectionBinder(Type returnType)
        {
            this.returnType = returnType;
        }


        public ReflectionBinder(Type returnType, Type[] genericArguments)
        {
            this.genericArguments = genericArguments;
            this.returnType = returnType;
            if (genericArguments != null && genericArguments.Length != 0)
            {
                this.isGeneric = true;
            }
        }



        /// <summary>
        /// Returns the first field whose FieldType equals the runtime type of value exactly, so a
        /// field declared as object does not match a string value. value must be non-null because
        /// its GetType is called.
        /// </summary>
        public override FieldInfo BindToField(BindingFlags bindingAttr, FieldInfo[] match, object value, CultureInfo culture)
        {
            FieldInfo field = null;
            for (Int32 i = 0; i < match.Length; i++)
            {
                field = match[i];
                if (field.FieldType.Equals(value.GetType()))
                {
                    break;
                }

                // Resetting to null here makes a search with no match return null instead of the
                // last candidate.
                field = null;
            }

            return field;
        }

        /// <summary>
        /// Returns the first candidate whose generic-ness matches the binder and whose parameters
        /// pass ArgumentsMatch. In generic mode, the method returned is the closed form. state is
        /// always null and args is left in its order.
        /// </summary>
        public override MethodBase BindToMethod(BindingFlags bindingAttr, MethodBase[] match, ref object[] args, ParameterModifier[] modifiers, CultureInfo culture, string[] names, out object state)
        {
            state = null;
            MethodBase result = null;
            for (Int32 i = 0; i < match.Length; i++)
            {
                MethodBase method = match[i];
                if (this.isGeneric != method.IsGenericMethodDefinition)
                {
                    continue;
                }

                if (this.isGeneric)
                {
                    try
                    {
                        // MakeGenericMethod throws when the argument count or constraints do not
                        // fit. Such candidates are skipped instead of failing the whole bind.
                        method = ((MethodInfo)method).MakeGenericMethod(this.genericArguments);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                }

                ParameterInfo[] parameters = method.GetParameters();
                Boolean matches = this.ArgumentsMatch(parameters, args);
                if (matches)
                {
                    result = method;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null instead of throwing when the conversion raises InvalidCastException. Other
        /// exceptions, such as FormatException, still propagate, and the culture argument is not
        /// passed on.
        /// </summary>
        public override object ChangeType(object value, Type type, CultureInfo culture)
        {
            try
            {
                return Convert.ChangeType(value, type);
            }
            catch (InvalidCastException)
            {
                return null;
            }
        }

        /// <summary>
        /// Left empty because BindToMethod never reorders args and always hands back a null state.
        /// </summary>
        public override void ReorderArgumentArray(ref object[] args, object state)
        {
        }

        /// <summary>
        /// Matches candidates by exact parameter types. In generic mode it checks the generic
        /// argument count first, so MakeGenericMethod is only tried on definitions with the right
        /// number of type parameters.
        /// </summary>
        public override MethodBase SelectMethod(BindingFlags bindingAttr, MethodBase[] match, Type[] types, ParameterModifier[] modifiers)
        {
            MethodBase result = null;
            for (int i = 0; i < match.Length; i++)
            {
                MethodBase method = match[i];
                if (this.isGeneric != method.IsGenericMethodDefinition)
                {
                    continue;
                }

                if (this.isGeneric && method.GetGenericArguments().Length != this.genericArguments.Length)
                {
                    continue;
                }

                // A candidate that is not a MethodInfo, such as a constructor, skips closing and
                // the return-type check. It is then compared by parameters only.
                MethodInfo info = method as MethodInfo;
                if (info != null)
                {
                    if (this.isGeneric)
                    {
                        try
                        {
                            method = info = info.MakeGenericMethod(this.genericArguments);
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                    }

                    // With no returnType, any return type passes. Otherwise the return type must
                    // equal it exactly, and the check runs after closing: a definition returning
                    // T, closed with int, is compared as int.
                    if (this.returnType != null && !info.ReturnType.Equals(this.returnType))
                    {
                        continue;
                    }
                }

                ParameterInfo[] parameters = method.GetParameters();
                if (!ReflectionBinder.ParametersMatch(parameters, types))
                {
                    continue;
                }

                result = method;
                break;
            }

            return result;
        }

        /// <summary>
        /// Uses the returnType parameter, not the field, and requires both the property type and
        /// the index types to match exactly. A null returnType never matches.
        /// </summary>
        public override PropertyInfo SelectProperty(BindingFlags bindingAttr, PropertyInfo[] match, Type returnType, Type[] indexes, ParameterModifier[] modifiers)
        {
            for (Int32 i = 0; i < match.Length; i++)
            {
                PropertyInfo property = match[i];
                if (!property.PropertyType.Equals(returnType))
                {
                    continue;
                }

                if (ReflectionBinder.ParametersMatch(property.GetIndexParameters(), indexes))
                {
                    return property;
                }
            }

            return null;
        }

        /// <summary>
        /// Only the declared parameters are counted, so a method with optional parameters needs
        /// every argument supplied. A null argument passes for reference types and Nullable types
        /// but fails for other value types. A non-null argument needs an exact runtime type, so an
        /// int does not match a long or object parameter.
        /// </summary>
        private bool ArgumentsMatch(ParameterInfo[] parameters, object[] args)
        {
            if (parameters.Length != args.Length)
            {
                return false;
            }

            for (Int32 i = 0; i < parameters.Length; i++)
            {
                Type type = parameters[i].ParameterType;
                // Example: with parameters (string, int?, int) and three null arguments, the first
                // two pass. The third fails because int is a value type with no nullable
                // underlying type.
                if (args[i] == null ? type.IsValueType && Nullable.GetUnderlyingType(type) == null : !type.Equals(args[i].GetType()))
                {
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Compares each parameter type with the given type at the same position. Two empty arrays
        /// match.
        /// </summary>
        private static bool ParametersMatch(ParameterInfo[] parameters, Type[] types)
        {
            if (parameters.Length != types.Length)
            {
                return false;
            }

            for (Int32 i = 0; i < parameters.Length; i++)
            {
                if (!parameters[i].ParameterType.Equals(types[i]))
                {
                    return false;
                }
            }

            return true;
        }
    }
