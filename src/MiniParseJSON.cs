/*
 * Parses with System.Text.Json, then copies the element tree into plain collections through the
 * recursive Converte, so nothing refers to the JsonDocument once it is disposed.
 */
using System.Collections;
using System.Text.Json;

// JSON text as Hashtable, ArrayList, string, double, bool and null; null for text that isn't JSON.
public class MiniParseJSON {
	
	public static object JsonDecode(string json){
		try{
			using(JsonDocument doc = JsonDocument.Parse(json)){
				return Converte(doc.RootElement);
			}
		}catch(JsonException){
			return null;
		}
	}
	
	private static object Converte(JsonElement e){
		switch(e.ValueKind){
		case JsonValueKind.Object:
			Hashtable objeto = new Hashtable();
			foreach(JsonProperty p in e.EnumerateObject()){
				// A repeated key keeps its last value.
				objeto[p.Name] = Converte(p.Value);
			}
			return objeto;
		case JsonValueKind.Array:
			ArrayList lista = new ArrayList();
			foreach(JsonElement item in e.EnumerateArray()){
				lista.Add(Converte(item));
			}
			return lista;
		case JsonValueKind.String:
			return e.GetString();
		case JsonValueKind.Number:
			// Every number becomes a double, so 3 reads back as 3.0.
			return e.GetDouble();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		default:
			return null;
		}
	}
}
