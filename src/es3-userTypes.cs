/*
 * Custom converters for the ES2Type serializer covering a canvas renderer, a line renderer, a rect
 * transform and a UI text component. Values are written in a fixed sequence without names, and the
 * two-argument Read pulls them back in that same sequence. Each Write and its Read must therefore
 * stay in step: adding, removing or reordering one call on only one side shifts every later value.
 * Read(reader) gets an instance from ES2Type.GetOrCreate and hands it to Read(reader, c), which
 * assigns the stored values onto it.
 */
using UnityEngine;


public class ES2UserType_UnityEngineCanvasRenderer : ES2Type
{
	public ES2UserType_UnityEngineCanvasRenderer() : base(typeof(UnityEngine.CanvasRenderer))
	{}

	public override void Write(object obj, ES2Writer writer)
	{
		UnityEngine.CanvasRenderer instance = (UnityEngine.CanvasRenderer)obj;
		
			writer.Write<UnityEngine.HideFlags>(instance.hideFlags);
	}

	public override object Read(ES2Reader reader)
	{
  		// The component comes from GetOrCreate; the two-argument Read then assigns only hideFlags
  		// on it.
  		UnityEngine.CanvasRenderer instance = ES2Type.GetOrCreate<UnityEngine.CanvasRenderer>();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		UnityEngine.CanvasRenderer instance = (UnityEngine.CanvasRenderer)c;
		
			instance.hideFlags = reader.Read<UnityEngine.HideFlags>();
	}
}

public class ES2UserType_UnityEngineLineRenderer : ES2Type
{
	public ES2UserType_UnityEngineLineRenderer() : base(typeof(UnityEngine.LineRenderer))
	{}

	public override void Write(object obj, ES2Writer writer)
	{
		UnityEngine.LineRenderer instance = (UnityEngine.LineRenderer)obj;
		
			// positionCount is written among the settings while the point array is written last;
			// Read assigns positionCount at the matching step and calls SetPositions only at the
			// very end.
			writer.Write<float>(instance.startWidth);
			writer.Write<float>(instance.endWidth);
			writer.Write<float>(instance.widthMultiplier);
			writer.Write<UnityEngine.Color>(instance.startColor);
			writer.Write<UnityEngine.Color>(instance.endColor);
			writer.Write<UnityEngine.Gradient>(instance.colorGradient);
			writer.Write<int>(instance.positionCount);
			writer.Write<bool>(instance.useWorldSpace);
			writer.Write<bool>(instance.loop);
			writer.Write<int>(instance.numCornerVertices);
			writer.Write<int>(instance.numCapVertices);
			writer.Write<UnityEngine.LineTextureMode>(instance.textureMode);
			writer.Write<UnityEngine.LineAlignment>(instance.alignment);
			writer.Write<bool>(instance.enabled);
			writer.Write<UnityEngine.Rendering.ShadowCastingMode>(instance.shadowCastingMode);
			writer.Write<bool>(instance.receiveShadows);
			writer.Write<UnityEngine.Material>(instance.material);
			writer.Write<UnityEngine.Material>(instance.sharedMaterial);
			// materials and sharedMaterials are arrays passed to Write<Material>, and the Read
			// side takes them back with ReadArray<Material> at the same two positions.
			writer.Write<UnityEngine.Material>(instance.materials);
			writer.Write<UnityEngine.Material>(instance.sharedMaterials);
			writer.Write<int>(instance.lightmapIndex);
			writer.Write<int>(instance.realtimeLightmapIndex);
			writer.Write<UnityEngine.Vector4>(instance.lightmapScaleOffset);
			writer.Write<UnityEngine.MotionVectorGenerationMode>(instance.motionVectorGenerationMode);
			writer.Write<UnityEngine.Vector4>(instance.realtimeLightmapScaleOffset);
			writer.Write<UnityEngine.Rendering.LightProbeUsage>(instance.lightProbeUsage);
			writer.Write<UnityEngine.GameObject>(instance.lightProbeProxyVolumeOverride);
			writer.Write<UnityEngine.Transform>(instance.probeAnchor);
			writer.Write<UnityEngine.Rendering.ReflectionProbeUsage>(instance.reflectionProbeUsage);
			writer.Write<string>(instance.sortingLayerName);
			writer.Write<int>(instance.sortingLayerID);
			writer.Write<int>(instance.sortingOrder);
			// lightmapScaleOffset, probeAnchor, shadowCastingMode and lightProbeUsage are each
			// written a second time here, and Read reads them twice as well, so these entries keep
			// every later position aligned with the Read side.
			writer.Write<UnityEngine.Vector4>(instance.lightmapScaleOffset);
			writer.Write<UnityEngine.Transform>(instance.probeAnchor);
			writer.Write<UnityEngine.Rendering.ShadowCastingMode>(instance.shadowCastingMode);
			writer.Write<UnityEngine.Rendering.LightProbeUsage>(instance.lightProbeUsage);
			// The buffer is sized from positionCount, so GetPositions fills exactly the line's
			// points; with a count of zero an empty array is written.
			UnityEngine.Vector3[] positions = new UnityEngine.Vector3[instance.positionCount];

			instance.GetPositions(positions);
			writer.Write<UnityEngine.Vector3>(positions);
	}

	public override object Read(ES2Reader reader)
	{
  		UnityEngine.LineRenderer instance = ES2Type.GetOrCreate<UnityEngine.LineRenderer>();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		UnityEngine.LineRenderer instance = (UnityEngine.LineRenderer)c;
		
			instance.startWidth = reader.Read<float>();
			instance.endWidth = reader.Read<float>();
			instance.widthMultiplier = reader.Read<float>();
			instance.startColor = reader.Read<UnityEngine.Color>();
			instance.endColor = reader.Read<UnityEngine.Color>();
			instance.colorGradient = reader.Read<UnityEngine.Gradient>();
			// Assigning positionCount resizes the line's point list here; the actual point values
			// arrive through SetPositions at the end.
			instance.positionCount = reader.Read<int>();
			instance.useWorldSpace = reader.Read<bool>();
			instance.loop = reader.Read<bool>();
			instance.numCornerVertices = reader.Read<int>();
			instance.numCapVertices = reader.Read<int>();
			instance.textureMode = reader.Read<UnityEngine.LineTextureMode>();
			instance.alignment = reader.Read<UnityEngine.LineAlignment>();
			instance.enabled = reader.Read<bool>();
			instance.shadowCastingMode = reader.Read<UnityEngine.Rendering.ShadowCastingMode>();
			instance.receiveShadows = reader.Read<bool>();
			instance.material = reader.Read<UnityEngine.Material>();
			instance.sharedMaterial = reader.Read<UnityEngine.Material>();
			instance.materials = reader.ReadArray<UnityEngine.Material>();
			instance.sharedMaterials = reader.ReadArray<UnityEngine.Material>();
			instance.lightmapIndex = reader.Read<int>();
			instance.realtimeLightmapIndex = reader.Read<int>();
			instance.lightmapScaleOffset = reader.Read<UnityEngine.Vector4>();
			instance.motionVectorGenerationMode = reader.Read<UnityEngine.MotionVectorGenerationMode>();
			instance.realtimeLightmapScaleOffset = reader.Read<UnityEngine.Vector4>();
			instance.lightProbeUsage = reader.Read<UnityEngine.Rendering.LightProbeUsage>();
			instance.lightProbeProxyVolumeOverride = reader.Read<UnityEngine.GameObject>();
			instance.probeAnchor = reader.Read<UnityEngine.Transform>();
			instance.reflectionProbeUsage = reader.Read<UnityEngine.Rendering.ReflectionProbeUsage>();
			instance.sortingLayerName = reader.Read<string>();
			instance.sortingLayerID = reader.Read<int>();
			instance.sortingOrder = reader.Read<int>();
			// These second reads overwrite the values assigned earlier in this method, so the
			// component ends up with the values from the later write positions.
			instance.lightmapScaleOffset = reader.Read<UnityEngine.Vector4>();
			instance.probeAnchor = reader.Read<UnityEngine.Transform>();
			instance.shadowCastingMode = reader.Read<UnityEngine.Rendering.ShadowCastingMode>();
			instance.lightProbeUsage = reader.Read<UnityEngine.Rendering.LightProbeUsage>();
			// Last value in the stream, matching the positions array written at the end of Write.
			instance.SetPositions(reader.ReadArray<UnityEngine.Vector3>());
	}
}

public class ES2UserType_UnityEngineRectTransform : ES2Type
{
	public ES2UserType_UnityEngineRectTransform() : base(typeof(UnityEngine.RectTransform))
	{}

	public override void Write(object obj, ES2Writer writer)
	{
		UnityEngine.RectTransform instance = (UnityEngine.RectTransform)obj;
		
			// Only hideFlags is stored, so the RectTransform's position, size and anchors are not
			// part of the saved data.
			writer.Write<UnityEngine.HideFlags>(instance.hideFlags);
	}

	public override object Read(ES2Reader reader)
	{
  		UnityEngine.RectTransform instance = ES2Type.GetOrCreate<UnityEngine.RectTransform>();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		UnityEngine.RectTransform instance = (UnityEngine.RectTransform)c;
		
			instance.hideFlags = reader.Read<UnityEngine.HideFlags>();
	}
}

public class ES2UserType_UnityEngineUIText : ES2Type
{
	public ES2UserType_UnityEngineUIText() : base(typeof(UnityEngine.UI.Text))
	{}

	public override void Write(object obj, ES2Writer writer)
	{
		UnityEngine.UI.Text instance = (UnityEngine.UI.Text)obj;
		
			// Text stores alignment, the two overflow modes, fontStyle and hideFlags in that
			// order, and Read must use the same order and enum types.
			writer.Write<UnityEngine.TextAnchor>(instance.alignment);
			writer.Write<UnityEngine.HorizontalWrapMode>(instance.horizontalOverflow);
			writer.Write<UnityEngine.VerticalWrapMode>(instance.verticalOverflow);
			writer.Write<UnityEngine.FontStyle>(instance.fontStyle);
			writer.Write<UnityEngine.HideFlags>(instance.hideFlags);
	}

	public override object Read(ES2Reader reader)
	{
  		UnityEngine.UI.Text instance = ES2Type.GetOrCreate<UnityEngine.UI.Text>();
		Read(reader, instance);
		return instance;
	}

	public override void Read(ES2Reader reader, object c)
	{
		UnityEngine.UI.Text instance = (UnityEngine.UI.Text)c;
		
			instance.alignment = reader.Read<UnityEngine.TextAnchor>();
			instance.horizontalOverflow = reader.Read<UnityEngine.HorizontalWrapMode>();
			instance.verticalOverflow = reader.Read<UnityEngine.VerticalWrapMode>();
			instance.fontStyle = reader.Read<UnityEngine.FontStyle>();
			instance.hideFlags = reader.Read<UnityEngine.HideFlags>();
	}
}
