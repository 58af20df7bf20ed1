#!/usr/bin/env bash
# Registers the msinfo32 stand-in (stubs/msinfo32) in Mono's registry, where the About box looks:
# HKLM Software\Microsoft\Shared Tools\MSInfo, value Path, the stand-in's full path. Run as root.
set -eu
key="/etc/mono/registry/LocalMachine/software/microsoft/shared tools/msinfo"
mkdir -p "$key"
printf '<values>\n<value name="Path"\ntype="string">%s</value>\n</values>\n' \
	"$(cd "$(dirname "$0")" && pwd)/msinfo32" > "$key/values.xml"
