/*
 * Packs values into bytes for online messages. The Serialize overloads append to a growing list,
 * which ByteArray copies out. An instance built on received bytes reads them back through
 * Deserialize calls that advance one shared position. Nothing in the bytes marks a type, so reads
 * must follow the writer's order and types exactly.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The bytes of an online message: values are written in order and read back in the same order.
/// </summary>
public class UnitySerializer {

	private List<byte> escritos = new List<byte>();
	private byte[] dados;
	private int posicao;

	public UnitySerializer () {
	}

	public UnitySerializer (byte[] dados) {
		this.dados = dados;
	}

	public byte[] ByteArray {
		get { return escritos.ToArray(); }
	}

	public void Serialize (int valor) {
		escritos.AddRange(BitConverter.GetBytes(valor));
	}

	public void Serialize (float valor) {
		escritos.AddRange(BitConverter.GetBytes(valor));
	}

	/// <summary>
	/// The length in bytes, then the UTF-8 bytes.
	/// </summary>
	public void Serialize (string valor) {
		byte[] texto = Encoding.UTF8.GetBytes(valor);
		// The length counts bytes, not characters, so "é" writes 2.
		Serialize(texto.Length);
		escritos.AddRange(texto);
	}

	public void Serialize (Vector3 valor) {
		Serialize(valor.x); Serialize(valor.y); Serialize(valor.z);
	}

	public void Serialize (Quaternion valor) {
		Serialize(valor.x); Serialize(valor.y); Serialize(valor.z); Serialize(valor.w);
	}

	public int DeserializeInt () {
		// Four bytes in the machine's byte order; the position moves first, so the value is read
		// from the four bytes just passed.
		posicao += 4;
		return BitConverter.ToInt32(dados, posicao - 4);
	}

	public float DeserializeFloat () {
		posicao += 4;
		return BitConverter.ToSingle(dados, posicao - 4);
	}

	public string DeserializeString () {
		int tamanho = DeserializeInt();
		posicao += tamanho;
		return Encoding.UTF8.GetString(dados, posicao - tamanho, tamanho);
	}

	public Vector3 DeserializeVector3 () {
		return new Vector3(DeserializeFloat(), DeserializeFloat(), DeserializeFloat());
	}

	public Quaternion DeserializeQuaternion () {
		return new Quaternion(DeserializeFloat(), DeserializeFloat(), DeserializeFloat(), DeserializeFloat());
	}
}
