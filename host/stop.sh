#!/bin/bash
# Stops nginx and fastcgi-mono-server4 started by host/start.sh; harmless when nothing runs.
run="$(dirname "$(readlink -f "$0")")/../.run"
for name in nginx fastcgi; do
	f=$run/$name.pid
	[ -f "$f" ] || continue
	pid=$(cat "$f")
	kill "$pid" 2>/dev/null
	for _ in $(seq 20); do kill -0 "$pid" 2>/dev/null || break; sleep 0.5; done
	kill -9 "$pid" 2>/dev/null
	rm -f "$f"
done
exit 0
