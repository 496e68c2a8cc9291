// Part of the PostSharp Laos stand-in: the build-time weaver. It loads a built assembly, asks each
// assembly-level CompoundAspect which aspects go on which methods and constructors, and rewrites those
// so that a call runs through PostSharp.Laos.AspectRuntime.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Mono.Cecil;
using Mono.Cecil.Cil;
using PostSharp.Extensibility;
using PostSharp.Laos;

namespace PostSharp.Weaver
{
    internal static class Program
    {
        private const string Marker = "<LaosWoven>";
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Static |
            BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static int Main(string[] args)
        {
            var path = Path.GetFullPath(args[0]);
            var references = args.Length > 1 ? args[1].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                var name = new AssemblyName(e.Name).Name;
                var file = references.Concat(new[] { path })
                    .FirstOrDefault(x => string.Equals(Path.GetFileNameWithoutExtension(x), name, StringComparison.OrdinalIgnoreCase));
                return file == null ? null : Assembly.LoadFrom(file);
            };
            var assembly = Assembly.Load(File.ReadAllBytes(path));
            var targets = FindTargets(assembly);

            var resolver = new DefaultAssemblyResolver();
            foreach (var directory in references.Select(Path.GetDirectoryName).Distinct())
                resolver.AddSearchDirectory(directory);
            var symbols = File.Exists(Path.ChangeExtension(path, ".pdb"));
            using (var module = ModuleDefinition.ReadModule(path, new ReaderParameters
            { InMemory = true, ReadSymbols = symbols, AssemblyResolver = resolver }))
            {
                if (module.Types.Any(x => x.Name == Marker))
                    return 0;
                foreach (var token in targets)
                {
                    var method = (MethodDefinition)module.LookupToken(token);
                    if (method.IsConstructor)
                        WeaveConstructor(module, method);
                    else
                        WeaveMethod(module, method);
                }
                module.Types.Add(new TypeDefinition("", Marker,
                    Mono.Cecil.TypeAttributes.NotPublic | Mono.Cecil.TypeAttributes.Abstract | Mono.Cecil.TypeAttributes.Sealed,
                    module.TypeSystem.Object));
                module.Write(path, new WriterParameters { WriteSymbols = symbols });
            }
            Console.WriteLine("Laos: wove {0} method(s) of {1}", targets.Count, Path.GetFileName(path));
            return 0;
        }

        private static Type[] GetTypes(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); }
        }

        private static List<int> FindTargets(Assembly assembly)
        {
            var found = new HashSet<int>();
            var types = GetTypes(assembly).Where(x => x.IsClass).ToArray();
            // Only assembly-level CompoundAspect attributes are read here. PostSharp Laos also
            // applies aspects that are placed as attributes directly on a type or method.
            foreach (CompoundAspect compound in assembly.GetCustomAttributes(typeof(CompoundAspect), false))
            {
                var targets = AspectRuntime.GetTargets(compound);
                var elements = new List<object>();
                if ((targets & MulticastTargets.Class) != 0)
                    elements.AddRange(types);
                if ((targets & MulticastTargets.Method) != 0)
                    elements.AddRange(types.SelectMany(x => x.GetMethods(Declared)));
                if ((targets & MulticastTargets.Constructor) != 0)
                    elements.AddRange(types.SelectMany(x => x.GetConstructors(Declared)));
                foreach (var element in elements)
                    foreach (var aspect in AspectRuntime.Provide(compound, element))
                    {
                        var method = aspect.Key;
                        if (method.Module.Assembly == assembly && !method.IsAbstract
                            && !method.IsGenericMethodDefinition && method.GetMethodBody() != null)
                            found.Add(method.MetadataToken);
                    }
            }
            return found.ToList();
        }

        /// <summary>
        /// The method as seen from inside its own type, generic arguments included.
        /// </summary>
        private static MethodReference SelfReference(MethodDefinition method, out TypeReference type)
        {
            type = method.DeclaringType;
            if (!method.DeclaringType.HasGenericParameters)
                return method;
            var instance = new GenericInstanceType(method.DeclaringType);
            foreach (var parameter in method.DeclaringType.GenericParameters)
                instance.GenericArguments.Add(parameter);
            type = instance;
            var reference = new MethodReference(method.Name, method.ReturnType, instance)
            { HasThis = method.HasThis, ExplicitThis = method.ExplicitThis, CallingConvention = method.CallingConvention };
            foreach (var parameter in method.Parameters)
                reference.Parameters.Add(new ParameterDefinition(parameter.ParameterType));
            return reference;
        }

        private static MethodReference Runtime(ModuleDefinition module, string name)
        {
            return module.ImportReference(typeof(AspectRuntime).GetMethod(name));
        }

        /// <summary>
        /// The instructions of: eventArgs = AspectRuntime.Enter(method, type, this, arguments).
        /// </summary>
        private static List<Instruction> CreateEnter(ModuleDefinition module, MethodDefinition method, ILProcessor il, VariableDefinition eventArgs)
        {
            TypeReference type;
            var self = SelfReference(method, out type);
            var code = new List<Instruction>
            {
                il.Create(OpCodes.Ldtoken, self),
                il.Create(OpCodes.Ldtoken, type),
                il.Create(method.IsStatic ? OpCodes.Ldnull : OpCodes.Ldarg_0),
                il.Create(OpCodes.Ldc_I4, method.Parameters.Count),
                il.Create(OpCodes.Newarr, module.TypeSystem.Object)
            };
            foreach (var parameter in method.Parameters)
            {
                code.Add(il.Create(OpCodes.Dup));
                code.Add(il.Create(OpCodes.Ldc_I4, parameter.Index));
                if (parameter.ParameterType.IsByReference)
                    code.Add(il.Create(OpCodes.Ldnull));
                else
                {
                    code.Add(il.Create(OpCodes.Ldarg, parameter));
                    if (parameter.ParameterType.IsValueType || parameter.ParameterType.IsGenericParameter)
                        code.Add(il.Create(OpCodes.Box, parameter.ParameterType));
                }
                code.Add(il.Create(OpCodes.Stelem_Ref));
            }
            code.Add(il.Create(OpCodes.Call, Runtime(module, "Enter")));
            code.Add(il.Create(OpCodes.Stloc, eventArgs));
            return code;
        }

        /// <summary>
        /// Moves the body into a private method and makes the method call it between the aspects.
        /// </summary>
        private static void WeaveMethod(ModuleDefinition module, MethodDefinition method)
        {
            var body = new MethodDefinition(method.Name + "$Laos",
                Mono.Cecil.MethodAttributes.Private | Mono.Cecil.MethodAttributes.HideBySig |
                (method.IsStatic ? Mono.Cecil.MethodAttributes.Static : 0), method.ReturnType);
            foreach (var parameter in method.Parameters)
                body.Parameters.Add(new ParameterDefinition(parameter.Name, parameter.Attributes, parameter.ParameterType));
            method.DeclaringType.Methods.Add(body);

            var source = method.Body;
            body.Body.InitLocals = source.InitLocals;
            foreach (var variable in source.Variables)
                body.Body.Variables.Add(new VariableDefinition(variable.VariableType));
            var instructions = source.Instructions.ToList();
            foreach (var instruction in instructions)
            {
                if (instruction.Operand is ParameterDefinition)
                {
                    var parameter = (ParameterDefinition)instruction.Operand;
                    instruction.Operand = parameter == source.ThisParameter ? body.Body.ThisParameter : body.Parameters[parameter.Index];
                }
                else if (instruction.Operand is VariableDefinition)
                    instruction.Operand = body.Body.Variables[((VariableDefinition)instruction.Operand).Index];
            }
            var handlers = source.ExceptionHandlers.ToList();
            var points = method.DebugInformation.SequencePoints.ToList();
            var scope = method.DebugInformation.Scope;
            source.ExceptionHandlers.Clear();
            source.Variables.Clear();
            method.DebugInformation.SequencePoints.Clear();
            method.DebugInformation.Scope = null;
            source.Instructions.Clear();
            foreach (var instruction in instructions)
                body.Body.Instructions.Add(instruction);
            foreach (var handler in handlers)
                body.Body.ExceptionHandlers.Add(handler);
            foreach (var point in points)
                body.DebugInformation.SequencePoints.Add(point);
            body.DebugInformation.Scope = scope;

            TypeReference type;
            var call = SelfReference(body, out type);
            var argsType = module.ImportReference(typeof(MethodExecutionEventArgs));
            var eventArgs = new VariableDefinition(argsType);
            var exception = new VariableDefinition(module.ImportReference(typeof(Exception)));
            source.Variables.Add(eventArgs);
            source.Variables.Add(exception);
            var hasResult = method.ReturnType.MetadataType != MetadataType.Void;
            var result = hasResult ? new VariableDefinition(method.ReturnType) : null;
            if (hasResult)
                source.Variables.Add(result);

            var il = source.GetILProcessor();
            var end = il.Create(OpCodes.Nop);
            var success = il.Create(OpCodes.Ldloc, eventArgs);
            CreateEnter(module, method, il, eventArgs).ForEach(il.Append);
            il.Emit(OpCodes.Ldloc, eventArgs);
            il.Emit(OpCodes.Call, Runtime(module, "IsReturning"));
            il.Emit(OpCodes.Brtrue, end);

            var tryStart = il.Create(OpCodes.Nop);
            il.Append(tryStart);
            if (!method.IsStatic)
                il.Emit(OpCodes.Ldarg_0);
            foreach (var parameter in method.Parameters)
                il.Emit(OpCodes.Ldarg, parameter);
            il.Emit(OpCodes.Call, call);
            if (hasResult)
            {
                il.Emit(OpCodes.Stloc, result);
                il.Emit(OpCodes.Ldloc, eventArgs);
                il.Emit(OpCodes.Ldloc, result);
                il.Emit(OpCodes.Box, method.ReturnType);
                il.Emit(OpCodes.Callvirt, module.ImportReference(typeof(MethodExecutionEventArgs).GetProperty("ReturnValue").GetSetMethod()));
            }
            il.Emit(OpCodes.Leave, success);

            var catchStart = il.Create(OpCodes.Stloc, exception);
            var rethrow = il.Create(OpCodes.Rethrow);
            il.Append(catchStart);
            il.Emit(OpCodes.Ldloc, eventArgs);
            il.Emit(OpCodes.Ldloc, exception);
            il.Emit(OpCodes.Call, Runtime(module, "Fail"));
            il.Emit(OpCodes.Brfalse, rethrow);
            il.Emit(OpCodes.Leave, end);
            il.Append(rethrow);

            il.Append(success);
            il.Emit(OpCodes.Call, Runtime(module, "Success"));
            il.Append(end);
            if (hasResult)
            {
                var resultOf = new GenericInstanceMethod(Runtime(module, "Result"));
                resultOf.GenericArguments.Add(method.ReturnType);
                il.Emit(OpCodes.Ldloc, eventArgs);
                il.Emit(OpCodes.Call, resultOf);
            }
            il.Emit(OpCodes.Ret);

            source.ExceptionHandlers.Add(new ExceptionHandler(ExceptionHandlerType.Catch)
            {
                TryStart = tryStart,
                TryEnd = catchStart,
                HandlerStart = catchStart,
                HandlerEnd = success,
                CatchType = module.ImportReference(typeof(Exception))
            });
        }

        /// <summary>
        /// A constructor keeps its body: the aspects' entry runs first and their success before
        /// each return.
        /// </summary>
        private static void WeaveConstructor(ModuleDefinition module, MethodDefinition constructor)
        {
            var source = constructor.Body;
            var eventArgs = new VariableDefinition(module.ImportReference(typeof(MethodExecutionEventArgs)));
            source.Variables.Add(eventArgs);
            var il = source.GetILProcessor();
            var first = source.Instructions.First();
            var end = il.Create(OpCodes.Ldloc, eventArgs);
            foreach (var ret in source.Instructions.Where(x => x.OpCode == OpCodes.Ret).ToList())
            {
                ret.OpCode = OpCodes.Br;
                ret.Operand = end;
            }
            il.Append(end);
            il.Emit(OpCodes.Call, Runtime(module, "Success"));
            il.Emit(OpCodes.Ret);

            foreach (var instruction in CreateEnter(module, constructor, il, eventArgs))
                il.InsertBefore(first, instruction);
        }
    }
}
